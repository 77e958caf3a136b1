/*
 * Exercises the database wrapper against the usuario table, and its string encryption. The first
 * test empties the table before and after it, so its counts start from zero. Between those, it
 * inserts, counts, filters, updates and deletes rows. The second test checks that text encrypted
 * with a 32-character key differs from the plaintext and decrypts back to it.
 */
using System.Collections.Generic;
using Xunit;

namespace WundtsLab.Tests
{
    public class DatabaseTests
    {
        private readonly SerialUpdateProcess sql = new SerialUpdateProcess();

        [Fact]
        public void TablesTakeRowsThatCanBeQueriedUpdatedAndDeleted()
        {
            sql.freeQuery("delete from usuario");
            sql.insertOn("usuario", new[] { "ana@lab.example", "Ana", "Pérez", "x1" });
            // This surname carries an apostrophe, and the select below expects the row back with
            // it unchanged.
            sql.insertOn("usuario", new[] { "sean@lab.example", "Sean", "O'Brien", "x2" });
            Assert.Equal(2, sql.selectFrom("usuario").Count);

            // Values in where clauses are passed already quoted, as in 'Sean', while delete below
            // takes the bare e-mail address.
            List<List<string>> sean = sql.selectFromWhere("usuario", "nombres", "=", "'Sean'", "");
            Assert.Equal(new List<string> { "sean@lab.example", "Sean", "O'Brien", "x2" }, sean[0]);

            sql.update("usuario", new[] { "nombres", "password" }, new[] { "Seán", "x3" }, "correo", "=", "'sean@lab.example'");
            Assert.Equal("Seán", sql.selectFromWhere("usuario", "correo", "=", "'sean@lab.example'", "")[0][1]);

            sql.delete("usuario", "correo", "ana@lab.example");
            Assert.Single(sql.selectFrom("usuario"));
            sql.freeQuery("delete from usuario");
            Assert.False(sql.freeQuery("select * from no_such_table"));
        }

        [Fact]
        public void PasswordsRoundTripThroughEncryptionWithAValidKey()
        {
            string key = "0123456789abcdef0123456789abcdef";
            string cipher = sql.EncryptString(key, "contraseña secreta");
            Assert.NotEqual("contraseña secreta", cipher);
            Assert.Equal("contraseña secreta", sql.DecryptString(key, cipher));
        }
    }
}
