using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Esta clase es la que se encarga de realizar la operacion login
/// </summary>
public class Login : MonoBehaviour
{
    //'Instancia
    public static Login instance;

    /// <summary>
    /// Variable que me controla el popUp, (son peliculas)
    /// </summary>
    public GameObject popUp;

    /// <summary>
    /// Esta variable se marca dinamicamente para luego buscarla por el script
    /// y activar el mainMenu, esta debe de ser ingresada en el inspector de unity.
    /// </summary>
    public GameObject mainMenuElement;

    /// <summary>
    /// Prefab anteriormente exportado en la carpeta Recursos/Preafabs/seleccionLicencia.cs
    /// </summary>
    public GameObject seleccionLicencia;
    //Panel de login
    public GameObject panelLogin;
    //Panel de login loged
    public GameObject loginLogged;
    /// <summary>
    /// variables para ver si se pudo conectar al servidor.
    /// </summary>
    public Button buttonLoginFirstTime, buttonLogginLogged;
    /// <summary>
    /// Variables del panel de login antiguo
    /// </summary>
    public InputField correoIn2020, passwordIn2020;

    //Esta variable es para saber si hubo internet.
    public bool internetAcces;

    //La clave que cifra la contraseña local no va en el programa: es propia de cada instalación
    //y se guarda en los datos locales del usuario, aparte de la base de datos
    private string key = claveLocal();

    //Credenciales ingresadas, tienen login y password, solo recupere y acondicione el login
    //versión de 2020
    public List<string> credenciales = new List<string>();
    SerialUpdateProcess sqlObj = new SerialUpdateProcess();

    List<List<string>> usuarioLocal = new List<List<string>>();

    //Ancho y alto de la resolución actual de la pantalla
    private int widthRes, heightRes;

    //Texto de manipulable de usuario en la parte baja del panel de selección de licencia 
    public Text userNameLastName;

    /// <summary>
    /// Esta funcion me indica que me lave las manos de cualquier cosa que existiera en la instancia.
    /// </summary>
    private void Awake()
    {
        // Static access point. If more than one Login awakes, the last one wins.
        instance = this;

        widthRes = Screen.currentResolution.width;
        heightRes = Screen.currentResolution.height;
        // Switches to full screen at the current desktop resolution.
        Screen.SetResolution(widthRes, heightRes, true);
    }

    void Start()
    {
        executeFirstInstace();
    }

    //Lee la clave de esta instalación; la primera vez la genera al azar (32 caracteres, AES-256)
    private static string claveLocal()
    {
        // The key file is kept per user under LocalApplicationData, apart from the database.
        string archivo = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Sample Lab", "clave");
        if (!File.Exists(archivo))
        {
            // 24 random bytes encode in Base64 to exactly 32 characters with no padding, since 24
            // is divisible by 3.
            byte[] azar = new byte[24];
            RandomNumberGenerator.Create().GetBytes(azar);
            // The folder must exist before WriteAllText. This call does nothing if it is already
            // there.
            Directory.CreateDirectory(Path.GetDirectoryName(archivo));
            File.WriteAllText(archivo, System.Convert.ToBase64String(azar));
        }
        // Later runs reuse this file. A password stored locally was encrypted with the value read
        // here.
        return File.ReadAllText(archivo);
    }

    /// <summary>
    /// Este primer metodo, es para hacer operaciones que correran al inicio, como lo es la verificacion
    /// De la base de datos local, asi como el chequeo del estado del usuario.
    /// </summary>
    public void executeFirstInstace()
    {
        //Operaciones que se hacen en el inicio de esta escena.
        buttonLoginFirstTime.interactable = false;
        // Both login buttons stay disabled until checkServerAccess sets internetAcces, and
        // loginAsKnownUser reads that flag.
        buttonLogginLogged.interactable = false;
        StartCoroutine(checkServerAccess());
        correoIn2020.Select();
        // The database is checked before the usuario table is queried.
        sqlObj.checkExistingDB();

        //Obtenemos información del usuario localmente, cargando una consulta en el
        //script "sql.cs". Los campos son email, nombre, apellido, contraseña(string encriptado)
        usuarioLocal = sqlObj.selectFrom("usuario");
        //Si hay usuario local, vamos a cargar su panel respectivo
        if (usuarioLocal.Count > 0)
        {
            panelLogin.SetActive(false);
            loginLogged.SetActive(true);
            setInfoPanelLoggedUser();
        }
    }

    //Seteamos la información en el panel de usuario logueado
    //con referencia a la información local al comenzar el programa
    public void setInfoPanelLoggedUser()
    {
        userNameLastName.text = usuarioLocal[0][1] + " " + usuarioLocal[0][2];
    }

    /// <summary>
    /// Si hay internet, cargar los datos con los que antes se había actualizado el software desde
    /// un inicio de sección convencional.
    /// Si no hay internet carga las licencias previamente leidas.
    /// </summary>
    public void loginAsKnownUser()
    {
        if (internetAcces)
        {
            // Online, the stored password is decrypted and the login is posted again to the
            // server.
            StartCoroutine(loginFormPost(usuarioLocal[0][0], sqlObj.DecryptString(key,usuarioLocal[0][3])));
        }
        else
        {
            seleccionLicencia.SetActive(true);
            panelLogin.SetActive(false);
            loginLogged.SetActive(false);
            // Offline, credenciales receives the stored password still encrypted, while the online
            // paths add it in plain form.
            credenciales.Add(usuarioLocal[0][0]);
            credenciales.Add(usuarioLocal[0][3]);
            LicenseManager.instance.executeFirstInstance();
        }
    }

    /// <summary>
    /// Este metodo es son submetodos que permiten el login dependiendo si hay internet o
    /// nó, La clausula de seguridad es que no tenga mas de cinco segundos.
    /// </summary>
    public void delayedLoginLoadLicenseEmergency()
    {
        // loginLoadLicense cancels this pending call once it starts a post.
        Invoke("loginLoadLicense", 5f);
    }

    /// <summary>
    /// Valida los campos de correo y contraseña y, si son correctos, inicia el login en el servidor.
    /// </summary>
    public void loginLoadLicense()
    {
        if (correoIn2020.text != "" && correoIn2020.text!=null && passwordIn2020.text!="" && passwordIn2020.text!=null)
        {
            if (correoIn2020.text.Contains("@"))
            {
                StartCoroutine(loginFormPost());
                // Cancels a pending delayed call so the same login is not posted twice.
                CancelInvoke();
            }
            else
            {
                GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                tempP.GetComponent<PopUp>().newPopUp("Ingrese el correo de su cuenta Wundt's Lab.");
            }
        }
        else
        {
            GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
            tempP.GetComponent<PopUp>().newPopUp("Ingrese la información correspondiente en cada campo.");
        }
    }

    /// <summary>
    /// Que este evento determine si hay Internet
    /// </summary>
    /// <returns></returns>
    private bool internetAccess()
    {
        //Si no hay conexion a internet.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else//Si hay conexion a internet.
        {
            return true;
        }
    }

    /// <summary>
    /// Este metodo me chequea si existe acceso al servidor verdadero
    /// </summary>
    /// <returns></returns>
    IEnumerator checkServerAccess()
    {
        //Cabecera de http.
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Accept"] = "*/*";
        headers["Accept-Encoding"] = "gzip, deflate";
        headers["User-Agent"] = "runscope/0.1";

        WWW www = new WWW("https://wlab.example", null, headers);
        yield return www;
        // Any error reported by WWW marks the server as unreachable, and the known-user login then
        // takes the offline path.
        if (www.error != null)
        {
            print(www.error);
            internetAcces = false;
        }
        else
        {
            internetAcces = true;
        }
        print("Server Reachability:" + internetAcces);
        // The buttons are re-enabled whatever the result.
        buttonLoginFirstTime.interactable = true;
        buttonLogginLogged.interactable = true;
    }

    //Escapa las comillas simples para usar el valor dentro de una consulta SQL
    private static string escapeSql(string value)
    {
        // Doubles single quotes, so "d'eau" becomes "d''eau". Null is passed through unchanged.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Hacer una peticion formateada POST por el formulario. y me chequea los datos.
    /// Desde pagina nueva.
    /// </summary>
    /// <returns></returns>
    IEnumerator loginFormPost()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Accept"] = "*/*";
        headers["Accept-Encoding"] = "gzip, deflate";
        headers["User-Agent"] = "runscope/0.1";

        form.AddField("id", correoIn2020.text);
        form.AddField("pass", passwordIn2020.text);
        form.AddField("interface", "DESKTOP");
        form.AddField("iniciarsesion", "submit");

        byte[] rawData = form.data;
        WWW www = new WWW("https://wlab.example/Wundts-lab/validateuser.php", rawData, headers);
        yield return www;
        //Si hay error
        if (www.error != null)
        {
            print(www.error.ToString());
            GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
            tempP.GetComponent<PopUp>().newPopUp("No se pudo conectar con el servidor. Intente nuevamente.");
        }
        else//Si no hay error
        {
            print(www.text);
            // On success the reply is split on commas, and fields 1 and 2 are stored as name and
            // surname. The status checks are independent ifs, so a reply with no known status
            // shows nothing.
            if (www.text.Contains("Status:GRANTED_ACCESS"))
            {
                
                string[] aux = www.text.Split(',');
                
                // Values are concatenated into the SQL text, so each one is escaped. The column
                // order must match the reads in executeFirstInstace.
                sqlObj.freeQuery("insert into usuario values('"+ escapeSql(correoIn2020.text) + "','" + escapeSql(aux[1]) + "','" + escapeSql(aux[2]) + "','" + escapeSql(sqlObj.EncryptString(key, passwordIn2020.text)) + "')");
                // credenciales holds the email first and the password second.
                credenciales.Add(correoIn2020.text);
                credenciales.Add(passwordIn2020.text);

                seleccionLicencia.SetActive(true);
                panelLogin.SetActive(false);
                correoIn2020.text = "";
                passwordIn2020.text = "";


                //Aqui inicia la configuracion de software
                LicenseManager.instance.executeFirstInstance();
            }
            if (www.text.Contains("Status:TRY_AGAIN"))
            {
                GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                tempP.GetComponent<PopUp>().newPopUp("Contraseña incorrecta.");
            }
            if (www.text.Contains("Status:USER_NOT_EXISTS"))
            {
                GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                tempP.GetComponent<PopUp>().newPopUp("El usuario no existe. Intente nuevamente.");
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Este metodo permite hacer un login como un nuevo usuario, eliminado las credenciales si existen.
    /// 
    /// </summary>
    public void loginAsNewUser()
    {
        panelLogin.SetActive(true);
        loginLogged.SetActive(false);
        // Deleting the local row means the next start shows the empty login panel again.
        credenciales.Clear();
        //Borramos las credenciales existentes.
        sqlObj.freeQuery("delete from usuario");
    }

    /// <summary>
    /// Hacer una peticion formateada POST por el formulario. y me chequea los datos.
    /// Llamada con datos, desde el panel usuario conocido
    /// </summary>
    /// <returns></returns>
    IEnumerator loginFormPost(string correo, string password)
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Accept"] = "*/*";
        headers["Accept-Encoding"] = "gzip, deflate";
        headers["User-Agent"] = "runscope/0.1";

        form.AddField("id", correo);
        form.AddField("pass", password);
        form.AddField("interface", "DESKTOP");
        form.AddField("iniciarsesion", "submit");

        byte[] rawData = form.data;
        WWW www = new WWW("https://wlab.example/Wundts-lab/validateuser.php", rawData, headers);
        yield return www;
        //Si hay error
        if (www.error != null)
        {
            print(www.error.ToString());
            GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
            tempP.GetComponent<PopUp>().newPopUp("No se pudo conectar con el servidor. Intente nuevamente.");
        }
        else//Si no hay error
        {
            print(www.text);
            if (www.text.Contains("Status:GRANTED_ACCESS"))
            {
                credenciales.Add(correo);
                credenciales.Add(password);

                seleccionLicencia.SetActive(true);
                panelLogin.SetActive(false);
                loginLogged.SetActive(false);
                correoIn2020.text = "";
                passwordIn2020.text = "";


                //Aqui inicia la configuracion de software
                LicenseManager.instance.executeFirstInstance();
            }
            if (www.text.Contains("Status:TRY_AGAIN"))
            {
                GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                tempP.GetComponent<PopUp>().newPopUp("Por favor actualice su usuario.");
                panelLogin.SetActive(true);
                loginLogged.SetActive(false);
                // The stored credentials were rejected, so the local row is removed and the user
                // must log in through the form.
                sqlObj.freeQuery("delete from usuario");
            }
            if (www.text.Contains("Status:USER_NOT_EXISTS"))
            {
                GameObject tempP = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                tempP.GetComponent<PopUp>().newPopUp("El usuario no existe. Verifique la información.");
                panelLogin.SetActive(true);
                loginLogged.SetActive(false);
                sqlObj.freeQuery("delete from usuario");
            }
        }
        www.Dispose();
    }


    /// <summary>
    /// Este metodo me empeuña el navegador con la siguiente dirección, es solo un redireccionamiento a la página
    /// para que el usuario se registre.
    /// </summary>
    public void goToRegisterUser()
    {
        Application.OpenURL("https://wlab.example/Wundts-lab/registerNewUser.php");
    }

    /// <summary>
    /// Esto me selecciona el input field a partir del usuario, mediante la tecla tab y alternativamente
    /// si alguna estaba seleccionada permite que se siga escribiendo el texto seleccionado.
    /// </summary>
    private void setNewFocusTab()
    {
        if (correoIn2020.isFocused)
        {
            // Tab only moves focus from email to password.
            passwordIn2020.Select();
        }
       
    }

    /// <summary>
    /// Este evento se dispara cuando la variable password le es asignado un texto, si el empty es diferente a vacio
    /// entonces se dispara el login que se encarga de llamar a las licencias.
    /// </summary>
    public void eventPassword()
    {
        // Login starts only when a password is typed and focus is not on the email field.
        if (!passwordIn2020.text.Equals("") && !correoIn2020.isFocused)
        {
            loginLoadLicense();
        }
    }

    void Update()
    {
        //Seleccionar el siguiente textfield
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            setNewFocusTab();
        }
        //Realiza el inicio de sesion si la tecla "Enter" es presionada y si hay texto en el password de la matrix
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            eventPassword();
        }
    }
}
