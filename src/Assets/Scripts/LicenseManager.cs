/*
 * Decides whether this machine may enter the main menu, by showing a license card and enabling its
 * buttons. executeFirstInstance starts the process. With internet access it runs loadLicense
 * against the remote API; otherwise it reads the cached row in the local license table. Online, a
 * missing license leads to verifyExistingWorkspace and, for an unregistered machine, to
 * registrarWorkSpace, which restarts loadLicense on success. Each outcome stores a code in
 * opcionContinuar. accionContinuar, run by the continue button, acts on that code: open the main
 * menu, clear local data and return to login, or quit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;
using System.Collections;

public class LicenseManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other components can reach this manager without holding a reference.
    /// </summary>
    public static LicenseManager instance;
    /// <summary>
    /// Action for accionContinuar: 1 enters the main menu, 2 returns to login, 3 quits. Its default
    /// 0 matches no case, so it does nothing.
    /// </summary>
    private int opcionContinuar;
    /*Elementos de interfaz */
    public GameObject mainMenuWundts;
    public GameObject panelLoginGeneral;
    public GameObject popUp;
    public Text buttonContinuarText;
    public Text buttonPanelAdminText;
    public Text correo;
    public Text numero_licencia;
    public Text detalles;
    public GameObject tarjetaLicencia;
    public GameObject seccionTarjetasLicencia;
    public GameObject seccionLogin;
    public Button continueButton;
    public Button panelAdminButton;

    /// <summary>
    /// Rows of the local license table. Row 0 is read as device id, license type, expiry date, and
    /// a recheck date written 7 days after the last successful online lookup.
    /// </summary>
    private List<List<string>> licenciaLocal = new List<List<string>>();
    /// <summary>
    /// Local database helper used to read, replace and delete rows in the license and usuario
    /// tables.
    /// </summary>
    private SerialUpdateProcess sqlObj1 = new SerialUpdateProcess();


    /*Declaración de colores globales para ocupar en las tarjetas*/
    Color32 trialColor = new Color32(63, 192, 240, 255);
    /// <summary>
    /// fullColor paints the card for any recognized TRIAL, FULL or 6_MESES license; blockedColor
    /// marks the waiting and error states.
    /// </summary>
    Color32 fullColor = new Color32(10, 33, 45, 255);
    Color32 sixMcolor = new Color32(51, 51, 153, 255);
    Color32 blockedColor = new Color32(180, 180, 180, 255);
    Color32 anualColor;





    private void Awake()
    {
        // Assigned in Awake so the static is available before other scripts' Start methods use it.
        instance = this;
    }


    // Use this for initialization
    void Start()
    {
        
        
    }

    /// <summary>
    /// Entry point. It resets the card to the gray waiting state with both buttons disabled; they
    /// become usable only when a branch below, or one of the coroutines, accepts a license or
    /// reaches an error state.
    /// </summary>
    public void executeFirstInstance()
    {
        tarjetaLicencia.GetComponent<Image>().color = blockedColor;
        numero_licencia.alignment = TextAnchor.MiddleCenter;
        correo.text = "";
        numero_licencia.text = "Obteniendo información. Por favor espere...";
        detalles.text = "";
        buttonPanelAdminText.text = "Ir a panel de administración";
        buttonContinuarText.text = "Continuar";
        panelAdminButton.interactable = false;
        continueButton.interactable = false;

        // Login decides connectivity; the offline branch never contacts the API.
        if (Login.instance.internetAcces)
        {
            // Conexion a internet verificada
            print("lectura online");
            StartCoroutine(loadLicense());
        }
        else
        {
            print("lectura Offline");
            // No se ha podido verificar la conexión a intenet
            licenciaLocal = sqlObj1.selectFrom("license");

            // An empty table leaves the card waiting, with both buttons disabled and no message.
            if(licenciaLocal.Count > 0)
            {
                numero_licencia.alignment = TextAnchor.MiddleLeft;
                // The cached license counts only on the machine that stored it; a different device
                // id leaves everything disabled.
                if (SystemInfo.deviceUniqueIdentifier == licenciaLocal[0][0])
                {
                    // Column 1 holds the type text as the server returned it; any other value
                    // matches no case and leaves the card unchanged.
                    switch (licenciaLocal[0][1])
                    {
                        case "TRIAL":
                        {
                            
                            correo.color = Color.white;
                            numero_licencia.color = Color.white;
                            detalles.color = Color.white;

                            tarjetaLicencia.GetComponent<Image>().color = fullColor;
                            
                            // The first credential entry serves as the email for both the card and
                            // SessionToken.
                            correo.text = Login.instance.credenciales[0];
                            SessionToken.email = Login.instance.credenciales[0];
                            numero_licencia.text = SystemInfo.deviceUniqueIdentifier;
                            detalles.text = "Tipo licencia: " + licenciaLocal[0][1] + "\nFecha expiración: " + licenciaLocal[0][2];
                            // Type and expiry are appended to the end of Login's credential list.
                            Login.instance.credenciales.Add(licenciaLocal[0][1]);
                            Login.instance.credenciales.Add(licenciaLocal[0][2]);


                            // An empty or null expiry skips every check, so Continue stays
                            // disabled.
                            if (licenciaLocal[0][2] != "" && licenciaLocal[0][2] != null)
                            {

                                // Convert.ToDateTime parses the stored text and throws if it
                                // cannot. An expiry earlier than now keeps Continue disabled and
                                // relabels the admin button for renewal.
                                if (Convert.ToDateTime(licenciaLocal[0][2]) < DateTime.Now)
                                {
                                    

                                    continueButton.interactable = false;
                                    buttonPanelAdminText.text = "Renovar licencia";
                                }
                                else
                                {
                                    //La fecha actual es menor a la fecha expiracion de la licencia

                                    if (licenciaLocal[0][3] != "" && licenciaLocal[0][3] != null)
                                    {
                                        // Column 3 is the recheck date. For example, a lookup on
                                        // day D stores D+7, so an offline start on D+8 shows a
                                        // popup asking for an online check and both buttons stay
                                        // disabled.
                                        if (Convert.ToDateTime(licenciaLocal[0][3]) < DateTime.Now)
                                        {
                                            GameObject g = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                                            g.GetComponent<PopUp>().newPopUp("Se necesita verificar licencia conectado a internet.");
                                        }
                                        else
                                        {
                                            // The license is within its expiry and recheck dates,
                                            // so both buttons open and Continue will enter the
                                            // main menu.
                                            continueButton.interactable = true;
                                            panelAdminButton.interactable = true;
                                            opcionContinuar = 1;
                                        }
                                    }
                                    

                                }
                            }

                            break;
                        }
                        // FULL skips the expiry check; only the recheck date decides access.
                        case "FULL":
                        {

                        
                                correo.color = Color.white;
                                numero_licencia.color = Color.white;
                                detalles.color = Color.white;
                            
                                tarjetaLicencia.GetComponent<Image>().color = fullColor;
                            
                                correo.text = Login.instance.credenciales[0];
                                SessionToken.email = Login.instance.credenciales[0];
                            
                                numero_licencia.text = SystemInfo.deviceUniqueIdentifier;
                                string aux = licenciaLocal[0][2];
                                if (aux == null || aux.Equals(""))
                                {
                                    // An empty expiry is displayed as N/A but still stored as
                                    // empty in the credentials.
                                    aux = "N/A";
                                }
                                detalles.text = "Tipo licencia: " + licenciaLocal[0][1] + "\nFecha expiración: " + aux;

                                // Only the FULL case sets LicenseToken.tipoActivacion, here and in
                                // loadLicense.
                                LicenseToken.tipoActivacion = licenciaLocal[0][1];

                                Login.instance.credenciales.Add(licenciaLocal[0][1]);
                                Login.instance.credenciales.Add(licenciaLocal[0][2]);

                                if (licenciaLocal[0][3] != "" && licenciaLocal[0][3] != null)
                                {
                                    if (Convert.ToDateTime(licenciaLocal[0][3]) < DateTime.Now)
                                    {
                                        GameObject g = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                                        g.GetComponent<PopUp>().newPopUp("Se necesita verificar licencia conectado a internet.");
                                    }
                                    else
                                    {
                                        continueButton.interactable = true;
                                        panelAdminButton.interactable = true;
                                        opcionContinuar = 1;
                                    }
                                }
                                

                                break;
                        }

                        // 6_MESES follows the same expiry and recheck rules as TRIAL.
                        case "6_MESES":
                        {

                            correo.color = Color.white;
                            numero_licencia.color = Color.white;
                            detalles.color = Color.white;

                            tarjetaLicencia.GetComponent<Image>().color = fullColor;

                            correo.text = Login.instance.credenciales[0];
                            SessionToken.email = Login.instance.credenciales[0];


                            numero_licencia.text = SystemInfo.deviceUniqueIdentifier;
                            detalles.text = "Tipo licencia: " + licenciaLocal[0][1] + "\nFecha expiración: " + licenciaLocal[0][2];

                            Login.instance.credenciales.Add(licenciaLocal[0][1]);
                            Login.instance.credenciales.Add(licenciaLocal[0][2]);

                            if (licenciaLocal[0][2] != "" && licenciaLocal[0][2] != null)
                            {

                                if (Convert.ToDateTime(licenciaLocal[0][2]) < DateTime.Now)
                                {
                                    

                                    continueButton.interactable = false;
                                    buttonPanelAdminText.text = "Renovar licencia";
                                }
                                else
                                {
                                    //La fecha actual es menor a la fecha expiracion de la licencia

                                    if (licenciaLocal[0][3] != "" && licenciaLocal[0][3] != null)
                                    {
                                        if (Convert.ToDateTime(licenciaLocal[0][3]) < DateTime.Now)
                                        {
                                            GameObject g = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                                            g.GetComponent<PopUp>().newPopUp("Se necesita verificar licencia conectado a internet.");
                                        }
                                        else
                                        {
                                            continueButton.interactable = true;
                                            panelAdminButton.interactable = true;
                                            opcionContinuar = 1;
                                        }
                                    }
                                }
                            }

                            break;
                        }

                        // BLOCKED changes nothing, so the card keeps its waiting text and both
                        // buttons stay disabled.
                        case "BLOCKED":
                        {
                            //No hacer nada
                            break;
                        }
                    }

                    
                }
            }
        }
        
    }

    /// <summary>
    /// Opens the administration page in the default browser, then quits the application.
    /// </summary>
    public void openAdminWeb()
    {
        Application.OpenURL("https://lab-portal.example/Wundts-lab/lobby.php");
        Application.Quit();
    }

    /*
     * Corrutina que se encarga de efectuar la conexion a la API. 
     * Obitene la licencia según el numero de serie y correo del computador
     * Además verifica si ya existe el espacio de trabajo e inserta uno nuevo de ser necesario
     */
     IEnumerator loadLicense()
    {
        // Fixed 2 s pause before the request, while the waiting text set by executeFirstInstance
        // stays visible.
        yield return new WaitForSeconds(2);

        //Crear formulario de envio
        WWWForm fordata = new WWWForm();
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Accept"] = "*/*";
        header["Accept-Encoding"] = "gzip, deflate";
        header["User-Agent"] = "runscope/0.1";
        // Posts the client identifier, this machine's unique id and the email from the first
        // credential entry.
        fordata.AddField("client", "CLIENT_ID_PLACEHOLDER");
        fordata.AddField("serial", SystemInfo.deviceUniqueIdentifier);
        fordata.AddField("correo", Login.instance.credenciales[0]);

        byte[] rawFormData = fordata.data;


        //Inicializar WWW con metodo post pasandole la url y el formulario y el header para el envio
        WWW www = new WWW("https://lab-portal.example/Wundts-lab/loadLicense.php", rawFormData, header);


        // Yielding the WWW object suspends the coroutine until the request finishes. On a network
        // error only the log gets a message, and the card stays waiting with buttons disabled.
        yield return www;

        //Verificar que no existan errores
        if (www.error != null)
        {
            //Mostrar el error en consola
            print(www.error.ToString());
        }
        else
        {
            //Quiere decir que vienen datos desde la web
            
            if (www.text.Contains("Found:_1_Result"))
            {
                //La licencia respectiva fue encontrada

                numero_licencia.alignment = TextAnchor.MiddleLeft;



                //Parsear los datos
                string[] licenseResult = www.text.Split(',');

                //Ingresar actualizacion de licencia en base de datos local para ser usada en modo offline
                    DateTime dt = DateTime.Now;
                    // Today plus 7 days becomes the recheck date, after which offline starts ask
                    // for an online check.
                    dt = dt.AddDays(7);
                // Saved as yyyy-MM-dd, the text that Convert.ToDateTime later parses in the
                // offline branch.
                string fecha = dt.ToString("yyyy-MM-dd");

                //Verifico si ya existe una licencia, si es así la elimino y la reemplazo con la actualizacion
                licenciaLocal = sqlObj1.selectFrom("license");
                // Every row is deleted before the insert, so the table keeps a single row, which
                // the offline branch reads as row 0.
                sqlObj1.freeQuery("delete from license");

                // Field 1 of the comma-split reply is the type and field 2 the expiry. A reply
                // with fewer than three fields makes these indexes throw.
                string[] rowLicencia = { SystemInfo.deviceUniqueIdentifier, licenseResult[1] + "", licenseResult[2] + "", fecha };


                sqlObj1.insertOn("license", rowLicencia);



                // Online checks match the offline ones without the recheck date. An expired TRIAL
                // or 6_MESES license also enables the admin button, so it can be used for renewal.
                switch (licenseResult[1])
                {
                    case "TRIAL":
                        {

                            correo.color = Color.white;
                            numero_licencia.color = Color.white;
                            detalles.color = Color.white;

                            tarjetaLicencia.GetComponent<Image>().color = fullColor;

                            correo.text = Login.instance.credenciales[0];
                            SessionToken.email = Login.instance.credenciales[0];

                            numero_licencia.text = SystemInfo.deviceUniqueIdentifier;
                            detalles.text = "Tipo licencia: " + licenseResult[1] + "\nFecha expiración: " + licenseResult[2];

                            Login.instance.credenciales.Add(licenseResult[1]);
                            Login.instance.credenciales.Add(licenseResult[2]);

                            // Split never yields null, so only an empty expiry skips both
                            // branches, leaving Continue disabled.
                            if (licenseResult[2] != "" && licenseResult[2] != null)
                            {
                            
                                if (Convert.ToDateTime(licenseResult[2]) < DateTime.Now)
                                {
                                
                                    continueButton.interactable = false;
                                    // The admin button opens even when the license has expired, so
                                    // renewal stays reachable while Continue is off.
                                    panelAdminButton.interactable = true;
                                    buttonPanelAdminText.text = "Renovar licencia";
                                }
                                else
                                {
                                
                                    //Activar boton CONTINUAR
                                    continueButton.interactable = true;
                                    panelAdminButton.interactable = true;
                                    opcionContinuar = 1;
                                }
                            }

                            break;
                        }
                    // FULL enables both buttons with no date check at all.
                    case "FULL":
                        {

                            correo.color = Color.white;
                            numero_licencia.color = Color.white;
                            detalles.color = Color.white;

                            tarjetaLicencia.GetComponent<Image>().color = fullColor;

                            correo.text = Login.instance.credenciales[0];
                            SessionToken.email = Login.instance.credenciales[0];

                            numero_licencia.text = SystemInfo.deviceUniqueIdentifier;


                            string aux = licenseResult[2];
                            if (aux == null || aux.Equals(""))
                            {
                                aux = "N/A";
                            }
                            detalles.text = "Tipo licencia: " + licenseResult[1] + "\nFecha expiración: " + aux;

                            // The FULL type is recorded for other components that read
                            // LicenseToken.
                            LicenseToken.tipoActivacion = licenseResult[1];

                            Login.instance.credenciales.Add(licenseResult[1]);
                            Login.instance.credenciales.Add(licenseResult[2]);

                            //Activar boton CONTINUAR
                            continueButton.interactable = true;
                            panelAdminButton.interactable = true;
                            opcionContinuar = 1;

                            break;
                        }

                    // Same flow as TRIAL, including renewal when the expiry has passed.
                    case "6_MESES":
                        {

                            correo.color = Color.white;
                            numero_licencia.color = Color.white;
                            detalles.color = Color.white;

                            tarjetaLicencia.GetComponent<Image>().color = fullColor;

                            correo.text = Login.instance.credenciales[0];
                            SessionToken.email = Login.instance.credenciales[0];


                            numero_licencia.text = SystemInfo.deviceUniqueIdentifier;
                            detalles.text = "Tipo licencia: " + licenseResult[1] + "\nFecha expiración: " + licenseResult[2];

                            Login.instance.credenciales.Add(licenseResult[1]);
                            Login.instance.credenciales.Add(licenseResult[2]);

                            if (licenseResult[2] != "" && licenseResult[2] != null)
                            {
                                if (Convert.ToDateTime(licenseResult[2]) < DateTime.Now)
                                {
                                    
                                    continueButton.interactable = false;
                                    panelAdminButton.interactable = true;
                                    buttonPanelAdminText.text = "Renovar licencia";
                                }
                                else
                                {
                                    //Activar boton CONTINUAR
                                    continueButton.interactable = true;
                                    panelAdminButton.interactable = true;
                                    opcionContinuar = 1;
                                }
                            }

                            break;
                        }

                    // The BLOCKED row was already written to the local table above, so later
                    // offline starts also stay blocked.
                    case "BLOCKED":
                        {
                            //No hacer nada
                            break;
                        }
                }
            }

            // Checked independently of the previous marker. The card shows a searching message,
            // and the workspace check runs after 2 more seconds.
            if (www.text.Contains("Found:_0_Results"))
            {
                //NO encontró la licencia para el correo entregado 
                //SE PROCEDE A CONSULTAR SI EXISTE EL WORKSPACE ENTREGADO, SI ES ASÍ, SIGNIFICA QUE YA FUE REGISTRADO UN WORKSPACE


                print("Doing another things...");

                numero_licencia.text = "Buscando registro en el sistema. Por Favor Espere...";

                yield return new WaitForSeconds(2);

                // Starts a separate coroutine instead of waiting on it, so loadLicense ends here.
                StartCoroutine(verifyExistingWorkspace());
            }
        }
    }



    /*
     * Corrutina que se encarga de efectuar la conexion a la API. 
     * Verifica si ya existe el espacio de trabajo e inserta uno nuevo de ser necesario
     */

    IEnumerator verifyExistingWorkspace()
    {
        // Fixed 2 s pause before asking whether this machine is already registered.
        yield return new WaitForSeconds(2);

        //Crear formulario de envio
        WWWForm fordata = new WWWForm();
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Accept"] = "*/*";
        header["Accept-Encoding"] = "gzip, deflate";
        header["User-Agent"] = "runscope/0.1";
        // The request carries the client identifier under only_workspace plus the device id, but
        // no email.
        fordata.AddField("only_workspace", "CLIENT_ID_PLACEHOLDER");
        fordata.AddField("serial", SystemInfo.deviceUniqueIdentifier);

        byte[] rawFormData = fordata.data;

        //Inicializar WWW con metodo post pasandole la url y el formulario y el header para el envio
        WWW www = new WWW("https://lab-portal.example/Wundts-lab/loadLicense.php", rawFormData, header);
        // On a network error only the log gets a message, and the card keeps its searching text.
        yield return www;

        //Verificar que no existan errores
        if (www.error != null)
        {
            //Mostrar el error en consola
            print(www.error.ToString());
        }
        else
        {
            //Quiere decir que vienen datos desde la web
            print(www.text);
            
            // Another 2 s pause after a successful reply before the result is shown.
            yield return new WaitForSeconds(2);
            
            // Exact comparisons: a reply with any extra text or whitespace matches neither case
            // and leaves the card as it is.
            if (www.text.Equals("WORKSPACE_ALREADY_REGISTERED"))
            {
                /*Muestra tarjeta roja con informacion de que la licencia debe ser ingresada desde otro correo electrónico*/
                numero_licencia.alignment = TextAnchor.MiddleLeft;

                correo.color = Color.black;
                numero_licencia.color = Color.black;
                detalles.color = Color.black;
                tarjetaLicencia.GetComponent<Image>().color = blockedColor;

                correo.text = "WORKSPACE_REGISTERED";
                numero_licencia.text = "El puesto de trabajo se encuentra registrado.";
                detalles.text = "Ingrese la cuenta de correo correspondiente a este puesto de trabajo e intente nuevamente.";
                // Code 2 turns Continue into a return to login that wipes local user and license
                // data.
                opcionContinuar = 2;
                panelAdminButton.interactable = true;
                continueButton.interactable = true;
                buttonContinuarText.text = "Volver a login";
            }

            if (www.text.Equals("PROCEED_TO_REGISTER_WS"))
            {
                print("And other things...");
                //Workspace no registrado, se procede a efectuar el insert de un workspace

                numero_licencia.text = "Espacio de trabajo nuevo. Registrando el espacio de trabajo. Este proceso puede demorar un poco. Por favor espere...";

                // Hands off to registration; the card shows the registering message until that
                // coroutine finishes.
                StartCoroutine(registrarWorkSpace());
            }
        }
    }

    /*
     * Corrutina que se encarga de efectuar la conexion a la API. 
     * inserta el nuevo puesto de trabajo para ser registrado en la base de datos
     */
    public IEnumerator registrarWorkSpace()
    {
        // Fixed 2 s pause before building the registration form.
        yield return new WaitForSeconds(2);

        //Crear formulario de envio
        WWWForm form = new WWWForm();
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Accept"] = "*/*";
        header["Accept-Encoding"] = "gzip, deflate";
        header["User-Agent"] = "runscope/0.1";
        // The form starts with the client identifier, device id, email and today's date as
        // yyyy-MM-dd.
        form.AddField("client_register", "CLIENT_ID_PLACEHOLDER");
        form.AddField("serial_pc", SystemInfo.deviceUniqueIdentifier);
        form.AddField("correo_pc", Login.instance.credenciales[0]);
        form.AddField("fecha_instalacion_pc", System.DateTime.Now.ToString("yyyy-MM-dd"));




        // The location lookup runs as its own coroutine. This one waits a fixed 2 s and then reads
        // loc.licenseObject, so the country, region and IP are whatever that lookup holds by then.
        RestClient loc = new RestClient();
        StartCoroutine(loc.startGettingInfo());

        yield return new WaitForSeconds(2);

        form.AddField("pais_pc", loc.licenseObject.getCountry_name());
        form.AddField("ciudad_pc", loc.licenseObject.getRegion());
        form.AddField("software_pc", "WUNDTS LAB");
        form.AddField("ip_global_inicial", loc.licenseObject.Ip_global);


        // Operating system and device name are read from Unity's SystemInfo.
        form.AddField("os_pc", SystemInfo.operatingSystem);
        form.AddField("nombre_pc", SystemInfo.deviceName);

        byte[] rawFormData3 = form.data;

        // Posts the completed form to the registration endpoint with the same headers as the other
        // requests.
        WWW www = new WWW("https://lab-portal.example/Wundts-lab/registerNewWorkspace.php", rawFormData3, header); //Despliegue

        // The reply is searched for the two markers below; a reply with neither leaves the
        // registering message on screen with both buttons disabled.
        yield return www;

        // Failed registration: gray card with an error message, and Continue becomes a close
        // button through code 3.
        if (www.text.Contains("NOT_INSERTED_VERIFY"))
        {
            //Informamos al usuario que ha ocurrido un error 
            //Se dice que verifique que se encuentre conectado a internet y que reinicie el launcher
            correo.color = Color.black;
            numero_licencia.color = Color.black;
            detalles.color = Color.black;
            tarjetaLicencia.GetComponent<Image>().color = blockedColor;

            numero_licencia.text = "Ha ocurrido un problema al registrar este puesto";
            detalles.text = "Verifique que su computador se encuentre conectado a internet, reinicie el programa.";
            opcionContinuar = 3;
            continueButton.interactable = true;
            buttonContinuarText.text = "Cerrar Wundt's Lab";
        }

        // On success the whole lookup restarts from loadLicense, so the new registration goes
        // through the same license handling.
        if (www.text.Contains("SUCCESFULLY_INSERTED"))
        {
            //Ingreso correctamente el workspace pedimos nuevamente la licencia
            StartCoroutine(loadLicense());
        }
    }

    /// <summary>
    /// Continue button handler; it acts on the code left by whichever check finished last.
    /// </summary>
    public void accionContinuar()
    {
        switch (opcionContinuar)
        {
            case 1:
                {
                    //Mostrar formulario de carga coloreado satisfactorio.
                    //Ocultar panel Login General
                    //Mostrar panel Lobby
                    //Acceder a datos usuario
                    //CERRAR PANEL LICENCIAS, INSTANCIAR LOGIN Y DESACTIVARLO

                    mainMenuWundts.SetActive(true);
                    // Shows the main menu and hides this license panel, then asks MainMenu to log
                    // the user in.
                    gameObject.SetActive(false);

                    MainMenu.instance.loginUser();

                    break;
                }
            case 2:
                {

                    // Returns the card to the same waiting state that executeFirstInstance sets.
                    numero_licencia.alignment = TextAnchor.MiddleCenter;
                    correo.text = "";
                    numero_licencia.text = "Obteniendo información. Por favor espere...";
                    detalles.text = "";
                    buttonPanelAdminText.text = "Ir a panel de administración";
                    buttonContinuarText.text = "Continuar";
                    panelAdminButton.interactable = false;
                    continueButton.interactable = false;
                    // The local usuario and license rows are deleted and the credentials cleared,
                    // so the next login starts with no cached user or license.
                    sqlObj1.freeQuery("delete from usuario");
                    sqlObj1.freeQuery("delete from license");
                    Login.instance.credenciales.Clear();
                    seccionLogin.SetActive(true);
                    seccionTarjetasLicencia.SetActive(false);

                    // Login runs its own first-instance flow once its section is visible again.
                    Login.instance.executeFirstInstace();
                    break;
                }
            // Code 3 is set only after a failed workspace registration, and it closes the
            // application.
            case 3:
                {
                    //Cerrar el launcher
                    Application.Quit();
                    break;
                }
        }
    }

}
