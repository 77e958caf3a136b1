/*
 * Keeps a local SQLite database under the user's personal folder, with helpers to read, insert,
 * update and delete rows and run any SQL text, plus AES string encryption. Every data method first
 * calls checkExistingDB, which makes sure the folder, the file and three tables exist and sets
 * connectionString. Each call opens its own connection and disposes it before returning. New
 * values and the delete key go through named parameters, while table names, field names and where
 * clauses are placed into the SQL text as given.
 */
using server;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class SerialUpdateProcess : MonoBehaviour
{

    static string fileStream = "/wlm.sqlite";
    public static string DocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); //te defines parametros de ruta y nombre de la base de datos, wlm= wrong lateralization measurement

    /// <summary>
    /// Set only by checkExistingDB; empty until that has run.
    /// </summary>
    private string connectionString;
    private string directory;

    public void checkExistingDB()
    {
        directory = DocumentsPath + "/Sample Lab/data";  //la definición de la clase de libreria string para que me cree la carpeta de manera automática
        connectionString = "URI=file:" + directory + fileStream; //concatenas la directorio archivo y extensión del archivo del nombre de la base de datos formateado en sintaxis URI
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
        // An empty file is enough, since SQLite treats a zero-length file as a new database.
        if (!File.Exists(directory + fileStream))
        {
            File.WriteAllText(directory + fileStream, "");
        }
        else
        {
            print("DB Exist");
        }

        using (IDbConnection dbConnection = new Mono.Data.Sqlite.SqliteConnection(connectionString))
        {
            dbConnection.Open(); //abrir base de datos local
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                // IF NOT EXISTS lets this run on every call without touching existing tables or
                // rows.
                string createCatTable = "CREATE TABLE IF NOT EXISTS license(serial TEXT PRIMARY KEY, estado TEXT, fecha_exp TEXT, ult_ver TEXT)";
                dbCmd.CommandText = createCatTable;
                dbCmd.ExecuteScalar();
            }
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                string createCatTable = "CREATE TABLE IF NOT EXISTS usuario(" +
                    "correo TEXT PRIMARY KEY, " +
                    "nombres TEXT, " +
                    "apellidos TEXT, " +
                    "password TEXT" +
                    ")";
                dbCmd.CommandText = createCatTable;
                dbCmd.ExecuteScalar();
            }
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                string createCatTable = "CREATE TABLE IF NOT EXISTS queue_request(" +
                    "id_req TEXT PRIMARY KEY, " +
                    "endpoint TEXT, " +
                    "body TEXT, " +
                    "uploaded TEXT, " +
                    "group_code TEXT" +
                    ")";
                dbCmd.CommandText = createCatTable;
                dbCmd.ExecuteScalar();
            }
           
            dbConnection.Close();
        }

        print("DB Created");
    }

    /// <summary>
    /// Encrypts with AES using the UTF-8 bytes of key, so key must be 16, 24 or 32 bytes in UTF-8
    /// or assigning Key throws; the result is Base64 text. Both methods build the IV the same way,
    /// so DecryptString with the same key returns plainText.
    /// </summary>
    public string EncryptString(string key, string plainText)
    {
        byte[] iv = new byte[16];
        byte[] array;

        using (Aes aes = Aes.Create())
        {
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = iv;

            ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(plainText);
                    }

                    // Read only after the StreamWriter is disposed, which also closes the
                    // CryptoStream and writes the final padded block; reading earlier would lose
                    // the end of the ciphertext.
                    array = memoryStream.ToArray();
                }
            }
        }

        return Convert.ToBase64String(array);
    }

    /// <summary>
    /// Reverses EncryptString: Base64 decode, then AES decrypt with the same key and IV. Text that
    /// is not valid Base64, or was not encrypted with this key, throws.
    /// </summary>
    public string DecryptString(string key, string cipherText)
    {
        byte[] iv = new byte[16];
        byte[] buffer = Convert.FromBase64String(cipherText);

        using (Aes aes = Aes.Create())
        {
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = iv;
            ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    using (StreamReader streamReader = new StreamReader(cryptoStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns every row of table as a list of column strings; an empty table gives an empty list.
    /// table must be a plain table name, since it is placed into the SQL text.
    /// </summary>
    public List<List<string>> selectFrom(string table)
    {
        checkExistingDB();
        List<List<string>> query = new List<List<string>>();
        using (IDbConnection dbConnection = new Mono.Data.Sqlite.SqliteConnection(connectionString))
        {
            dbConnection.Open();
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                string sqlQuery = "select * from " + table;
                dbCmd.CommandText = sqlQuery;
                using (IDataReader reader = dbCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        List<string> rowItems = new List<string>();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Each column is read with GetString, and the three tables created
                            // above declare only TEXT columns.
                            string newRowItem = reader.GetString(i);
                            rowItems.Add(newRowItem);
                        }

                        query.Add(rowItems);
                    }
                    dbConnection.Close();
                    reader.Close();
                }
            }
        }

        return query;
    }

    /// <summary>
    /// Builds the filter by plain concatenation, so the caller supplies spacing and quoting. For
    /// example, table "usuario", field "correo", condition " = '", value "a" and endCondition "'"
    /// give select * from usuario where correo = 'a'. SQLite errors are printed and the rows read
    /// so far are returned.
    /// </summary>
    public List<List<string>> selectFromWhere(string table, string field, string condition, string value, string endCondition)
    {
        checkExistingDB();
        List<List<string>> query = new List<List<string>>();

        try
        {
            using (IDbConnection dbConnection = new Mono.Data.Sqlite.SqliteConnection(connectionString))
            {
                print(connectionString);
                dbConnection.Open();
                using (IDbCommand dbCmd = dbConnection.CreateCommand())
                {
                    string sqlQuery = "select * from " + table + " where " + field + condition + value + endCondition;
                    print("COMMAND:  " + sqlQuery);
                    dbCmd.CommandText = sqlQuery;
                    using (IDataReader reader = dbCmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            List<string> rowItems = new List<string>();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string newRowItem = reader.GetString(i);
                                rowItems.Add(newRowItem);
                            }

                            query.Add(rowItems);
                        }
                        dbConnection.Close();
                        reader.Close();
                    }
                }
            }
        }
        catch (Mono.Data.Sqlite.SqliteException ex)
        {
            print(ex + ex.StackTrace);
        }

        return query;
    }

    /// <summary>
    /// Adds a named parameter to dbCmd and returns its name, so callers can write the placeholder
    /// into the SQL text in the same step; null is stored as an empty string.
    /// </summary>
    private string addParameter(IDbCommand dbCmd, string name, string value)
    {
        IDbDataParameter parameter = dbCmd.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value ?? "";
        dbCmd.Parameters.Add(parameter);
        return name;
    }

    public void insertOn(string table, string[] values)
    {
        checkExistingDB();
        using (IDbConnection dbConnection = new Mono.Data.Sqlite.SqliteConnection(connectionString))
        {
            dbConnection.Open();
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                string sqlQuery = "INSERT INTO " + table + " values(";
                
                for (int i = 0; i < values.Length - 1; i++)
                {
                    sqlQuery = sqlQuery + addParameter(dbCmd, "@v" + i, values[i]) + ",";
                }
                sqlQuery = sqlQuery + addParameter(dbCmd, "@v" + (values.Length - 1), values[values.Length - 1]) + ");";
                try
                {
                    // Assigns the command text and logs it in one expression.
                    print(dbCmd.CommandText = sqlQuery);
                    dbCmd.ExecuteScalar();
                }
                catch (Mono.Data.Sqlite.SqliteException ex)
                {
                    Debug.Log("Issue inserting. " + ex);
                }

                dbConnection.Close();
            }
        }
    }

    /// <summary>
    /// Sets fieldsToEdit[i] to set[i] for each pair. Both arrays need the same length, since the
    /// loop counts set while the last pair takes the last element of each. The where clause is id,
    /// comparison and key joined as given: "serial", "=" and "'X'" give where serial='X'. SQLite
    /// errors are logged.
    /// </summary>
    public bool update(string table, string[] fieldsToEdit, string[] set, string id, string comparison, string key)
    {
        checkExistingDB();
        bool process = false;
        using (IDbConnection dbConnection = new Mono.Data.Sqlite.SqliteConnection(connectionString))
        {
            dbConnection.Open();
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                string sqlQuery = "UPDATE " + table + " set ";
                for (int i = 0; i < set.Length - 1; i++)
                {
                    sqlQuery = sqlQuery + fieldsToEdit[i] + " = " + addParameter(dbCmd, "@s" + i, set[i]) + ", ";
                }
                sqlQuery = sqlQuery + fieldsToEdit[fieldsToEdit.Length - 1] + " = " + addParameter(dbCmd, "@s" + (set.Length - 1), set[set.Length - 1]) + " where " + id + comparison + key;
                try
                {
                    print(dbCmd.CommandText = sqlQuery);
                    dbCmd.ExecuteScalar();
                }
                catch (Mono.Data.Sqlite.SqliteException ex)
                {
                    Debug.Log("Issue updating. " + ex);
                }

                dbConnection.Close();
            }
        }
        return process;
    }

    public bool delete(string table, string id, string key)
    {
        checkExistingDB();
        bool process = false;
        using (IDbConnection dbConnection = new Mono.Data.Sqlite.SqliteConnection(connectionString))
        {
            dbConnection.Open();
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                string sqlQuery;
                // Only key is a parameter; table and id are part of the text.
                sqlQuery = "delete from " + table + " where " + id + "=" + addParameter(dbCmd, "@key", key);
             
                try
                {
                    print(dbCmd.CommandText = sqlQuery);
                    dbCmd.ExecuteScalar();
                }
                catch (Mono.Data.Sqlite.SqliteException ex)
                {
                    Debug.Log("Issue Deleting. " + ex);
                }
            }
            dbConnection.Close();
        }
        return process;
    }

    /// <summary>
    /// Runs any SQL text and returns true only when it executes without a SqliteException; such
    /// errors are printed and give false.
    /// </summary>
    public bool freeQuery(string sqlSintax)
    {
        checkExistingDB();
        bool process = false;
        using (IDbConnection dbConnection = new Mono.Data.Sqlite.SqliteConnection(connectionString))
        {
            dbConnection.Open();
            using (IDbCommand dbCmd = dbConnection.CreateCommand())
            {
                string sqlQuery = sqlSintax;
                try
                {
                    dbCmd.CommandText = sqlQuery;
                    dbCmd.ExecuteScalar();
                    process = true;
                }
                catch (Mono.Data.Sqlite.SqliteException ex)
                {
                    print("Issue commiting transaction " + ex);
                }
            }
        }

        return process;
    }
}
