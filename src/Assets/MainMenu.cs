/*
 * Drives the main menu of the app. On Start it writes the about caption, asks a remote service
 * whether a notification exists for this build, and stores itself in the static instance. Login
 * has two steps: loginUser shows the credential form when the license activation type is FULL, and
 * iniciarSesion posts the typed email and password through the loginWithCreds coroutine, which
 * matches the reply text against status markers to pick a pop-up. Every showInfo method builds a
 * generalInformer panel under the object tagged TestParent and passes TestInfo the module color,
 * the panel colors, a title, a description and the test prefab. The scroll arrows move one shared
 * Scrollbar with repeated invokes until stopMovingScroll cancels them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Menu controller placed on a scene object. Most public GameObject fields are prefabs or scene
/// objects wired in the Inspector, and nearly every method here needs them to be assigned before it
/// runs.
/// </summary>
public class MainMenu : MonoBehaviour
{

    /// <summary>
    /// Static handle other scripts can use to reach this menu. It is assigned in Start, so it stays
    /// null until that runs, and if several MainMenu objects exist, the last one to start replaces
    /// the others.
    /// </summary>
    public static MainMenu instance;

    /// <summary>
    /// Notification block. The only code here that touches it is openNotifier, which activates it.
    /// </summary>
    public GameObject bloqueNotify;
    /// <summary>
    /// Not read by any method in this class.
    /// </summary>
    public GameObject notifyElement;
    public GameObject parentNotifyEle;
    /// <summary>
    /// Prefab that checkNotifications instantiates when the service reports a pending notification.
    /// It must carry a GeneralPopUpOptions component.
    /// </summary>
    public GameObject popUpGeneral;

    /// <summary>
    /// UI text that receives the composed about caption in Start.
    /// </summary>
    public Text acercaDeTituloVersion;


    /// <summary>
    /// The integer build number is sent as a form field to the notification service. VERSIONREND is
    /// the dotted form shown in the about caption. Nothing links the two values, so a release has
    /// to update both together.
    /// </summary>
    public static readonly int VERSION = 229;
    public static readonly string VERSIONREND = "2.2.9";

    /// <summary>
    /// Unity calls this once before the first frame. The caption and the notification request are
    /// started here, so they reflect the state at scene start.
    /// </summary>
    void Start()
    {
        acercaDeTituloVersion.text = "Sample Labs S.A.S\n©" + DateTime.Now.Year + "\nWUNDT'S LAB " + VERSIONREND;
        // Runs until its first yield, where it sends the request, and then resumes on later frames
        // when the reply arrives. Start does not wait for the reply.
        StartCoroutine(checkNotifications());
        instance = this;

    }

    /// <summary>
    /// Endpoint that getSeriales fetches with a GET request. The reply is parsed as comma-separated
    /// rows.
    /// </summary>
    private string getLicenses = "http://labs.example/displaylicenseserial.php";

    /// <summary>
    /// Prefab for the test description panel. It must have a TestInfo component, because every
    /// showInfo method calls GetComponent&lt;TestInfo&gt;() on the new instance.
    /// </summary>
    public GameObject generalInformer;

    /// <summary>
    /// Accent colors for each module, given as RGBA bytes with alpha 255, so fully opaque. Each one
    /// is passed as the first argument of newTestInfo, so all tests in one module share a header
    /// color.
    /// </summary>
    Color32 attentionColorModule = new Color32(239, 83, 80, 255);
    Color32 perceptionColorModule = new Color32(126, 87, 194, 255);

    /// <summary>
    /// visualSensationAndPerception is used by the vision tests (acuity, astigmatism, light
    /// sensitivity, near vision, color vision). auditorySensation below is used only by the
    /// audiometer panel.
    /// </summary>
    Color32 visualSensationAndPerception = new Color32(92, 107, 192, 255);
    Color32 sensoryMemoryModule = new Color32(66, 165, 245, 255);
    Color32 short_termMemoryModule = new Color32(38, 198, 218, 255);
    Color32 workingMemoryModule = new Color32(38, 166, 154, 255);
    Color32 memoryProcessModule = new Color32(139, 195, 74, 255);
    Color32 metamemoryModule = new Color32(226, 185, 16, 255);
    Color32 imageryModule = new Color32(225, 167, 38, 255);
    Color32 speechNLanguageModule = new Color32(225, 112, 67, 255);
    Color32 conceptsModule = new Color32(226, 64, 122, 255);
    Color32 judgementModule = new Color32(171, 71, 188, 255);
    Color32 auditorySensation = new Color32(103, 58, 183, 255);

    //Panels

    Color32 fondoBlanco = new Color32(255, 255, 255, 255);
    /// <summary>
    /// fondoPanelInfo, a light gray, and fondoBlanco, pure white, are the second and third
    /// arguments of every newTestInfo call. Changing either one restyles every info panel at once.
    /// </summary>
    Color32 fondoPanelInfo = new Color32(245, 245, 245, 255);



    /// <summary>
    /// Called from the UI to open the login form. It does this only when the license activation
    /// type is exactly FULL. For any other type nothing happens and no message is shown.
    /// </summary>
    public  void loginUser()
    {
        // If tipoActivacion is null, calling Equals on it throws a NullReferenceException. The
        // catch prints the stack trace and leaves the form hidden, so the menu keeps working.
        try
        {
            // string.Equals is ordinal and case-sensitive, so "full" or "Full " would not open the
            // form.
            if (LicenseToken.tipoActivacion.Equals("FULL"))
            {

                formObj.SetActive(true);
                // Debug output of the email in the current session. Before any successful login
                // this is whatever SessionToken holds by default.
                print(SessionToken.email);

            }
        } catch (Exception exc)
        {
            print(exc.StackTrace);
        }
    }

    /// <summary>
    /// Button handler. It reads the two input fields at the moment of the click and passes their
    /// text to the login coroutine, so later edits do not affect a request already sent.
    /// </summary>
    public void iniciarSesion()
    {
        StartCoroutine(loginWithCreds(email.text, password.text));
    }
    public void registrarme()
    {

    }

    /// <summary>
    /// Posts the credentials and then shows one pop-up per status marker found in the reply. A
    /// successful login also stores the email in SessionToken and resets the form.
    /// </summary>
    IEnumerator loginWithCreds(string correo, string password)
    {
        // Form fields are URL-encoded into the request body. The field names id, pass, interface
        // and iniciarsesion are what the server reads.
        WWWForm _form = new WWWForm();

        // Same fixed Accept, Accept-Encoding and User-Agent headers that getSeriales and
        // checkNotifications send.
        Dictionary<string, string> headers2 = new Dictionary<string, string>();
        headers2["Accept"] = "*/*";
        headers2["Accept-Encoding"] = "gzip, deflate";
        headers2["User-Agent"] = "runscope/0.1";

        _form.AddField("id", correo);
        _form.AddField("pass", password);
        _form.AddField("interface", "DESKTOP");

        _form.AddField("iniciarsesion", "submit");

        // Passing a non-null byte array to the WWW constructor makes the request a POST with this
        // body.
        byte[] rawData = _form.data;

        WWW www = new WWW("https://labs.example/labuser/Wundts-lab/validateuser.php", rawData, headers2);

        // Suspends the coroutine until the request finishes or fails. Both error and text are read
        // only after this point.
        yield return www;

        // Transport or HTTP errors take this branch. The user is told that online results need a
        // login and that results can still be generated locally.
        if (www.error != null)
        {
            print(www.error);
            // Every pop-up here is parented under the active object tagged TestParent. If no such
            // object exists, FindWithTag returns null and accessing .transform throws.
            GameObject newPopUp = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
            newPopUp.GetComponent<PopUp>().newPopUp("Es necesario iniciar sesión con su cuenta Wundt's Lab para cargar resultados en linea, de otro modo solo podrá generar resultados localmente");
        } else
        {
            print(www.text);
            // The three status checks are separate if statements, not else-if. A reply containing
            // more than one marker shows more than one pop-up, and a reply with none shows nothing
            // beyond the printed text.
            if (www.text.Contains("Status:GRANTED_ACCESS"))
            {
                SessionToken.email = correo;
                // The reply is treated as comma-separated, and field 1 is used as the display
                // name. For example, "Status:GRANTED_ACCESS,Name" gives the greeting "Hola de
                // nuevo Name". A reply with no comma would make index 1 throw.
                String[] datosLogin = www.text.Split(',');
                GameObject newPopUp = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                newPopUp.GetComponent<PopUp>().newPopUp("Hola de nuevo "+datosLogin[1]);
                // On success the form is hidden and both fields are cleared, so the typed password
                // does not stay in the input for the next opening.
                formObj.SetActive(false);
                email.text = "";
                this.password.text = "";
            }
            if (www.text.Contains("Status:TRY_AGAIN"))
            {
                GameObject newPopUp = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                newPopUp.GetComponent<PopUp>().newPopUp("Contraseña incorrecta.");
            }
            if (www.text.Contains("Status:USER_NOT_EXISTS"))
            {
                GameObject newPopUp = Instantiate(popUp, GameObject.FindWithTag("TestParent").transform);
                newPopUp.GetComponent<PopUp>().newPopUp("El usuario no existe");
            }
        }
        // Releases the request and its buffers once the reply has been handled.
        www.Dispose();
    }
    /// <summary>
    /// Fetches the getLicenses endpoint and splits its text into rows of comma-separated fields in
    /// Token.
    /// </summary>
    IEnumerator getSeriales()
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Accept"] = "*/*";
		headers["Accept-Encoding"] = "gzip, deflate";
		headers["User-Agent"] = "runscope/0.1";
		// A null body makes this a GET. The dictionary supplies the request headers.
		WWW hs_get = new WWW(getLicenses, null, headers);


        yield return hs_get;
        List<string[]> Token = new List<string[]>();

        // Rows are parsed only when the body is not exactly "No results". That literal produces an
        // empty Token.
        if (!hs_get.text.Equals("No results"))
        {

            // Splitting on both "\r\n" and "\n" accepts either line ending. With
            // StringSplitOptions.None, empty entries are kept, so "a,b\nc,d\n" gives rows "a,b",
            // "c,d" and "", and the last row becomes a one-element array holding an empty string.
            string[] rows = hs_get.text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            foreach (var row in rows)
            {
                string[] rResult = row.Split(',');
                Token.Add(rResult);
            }
        }
        // On failure the error and the requested URL are printed for debugging.
        if (hs_get.error != null)
        {
            print("There was an error getting the high score: " + hs_get.error);
            print(hs_get.url);
        }
        else
        {
            for (int i = 0; i < Token.Count - 1; i++)
            {
            }
        }
    }

    /// <summary>
    /// Asks the notification service whether something is pending for this build number. If so, it
    /// opens a general pop-up with download and decline buttons.
    /// </summary>
    IEnumerator checkNotifications()
    {
        print("Checking notifications");
        WWWForm _form = new WWWForm();
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Accept"] = "*/*";
        headers["Accept-Encoding"] = "gzip, deflate";
        headers["User-Agent"] = "runscope/0.1";

        // The version goes as its decimal string, so the server can choose the notification for
        // this exact build.
        _form.AddField("version", VERSION.ToString());

        byte[] rawData = _form.data;

        // POST with the encoded form body, sent with the same fixed header set as the login
        // request.
        WWW www = new WWW("https://labs.example/Wundts-lab/checkNotifications.php", rawData, headers);

        yield return www;

        // Network failures are only printed. The user sees nothing, and the menu works as usual.
        if (www.error != null)
        {
            print(www.error);
            print(www.text);
        } else
        {
            // Only a reply containing 1_ROW_FOUND opens a pop-up. Any other reply is ignored
            // silently.
            if (www.text.Contains("1_ROW_FOUND"))
            {
                // The limit of 4 keeps commas inside the message. For example,
                // "1_ROW_FOUND,link,date,Hola, mundo" splits into "1_ROW_FOUND", "link", "date"
                // and "Hola, mundo". A reply with fewer than four parts would make the index reads
                // throw.
                String[] textToProcess = www.text.Split(new char[] { ',' }, 4);
                String posLink = textToProcess[1];
                String fecha = textToProcess[2];
                String texto = textToProcess[3];

                print("Getting RSS " + posLink);
                GameObject newPopUpGeneral = Instantiate(popUpGeneral, GameObject.FindWithTag("TestParent").transform);
                // The message text, the button labels Descargar and No, two numeric options and
                // the link all go to GeneralPopUpOptions, which handles the buttons from there.
                newPopUpGeneral.GetComponent<GeneralPopUpOptions>().newGeneralPopUpNotify(texto, "Descargar", "No", 3, 1, posLink);
            }
        }



    }

    public void createAnewNotification(String text, String link, String fecha)
    {
        

    }

    public void showHideNotificationPanel()
    {
    }
    /// <summary>
    /// The one scrollbar that the repeating move methods act on. Starting a scroll on another
    /// scrollbar also redirects any movement still running.
    /// </summary>
    Scrollbar scroll;
    /// <summary>
    /// Starts nudging the bar toward 0 after a one-second delay, then every 0.1 s. Going from 1 to
    /// 0 takes 20 steps of 0.05, so the bar reaches the end about 2.9 s after the press.
    /// </summary>
    public void scrollLeft(Scrollbar theScroll)
    {
        // InvokeRepeating calls by method name, so renaming moveLeftScroll without changing this
        // string silently stops the scrolling. Calling this again before stopMovingScroll adds a
        // second repeating call, and the speed doubles.
        InvokeRepeating("moveLeftScroll", 1.0f, 0.1f);
        // Assigning scroll after scheduling is fine, because the first call only comes one second
        // later.
        scroll = theScroll;
    }

    /// <summary>
    /// Mirror of scrollLeft, moving the value up in steps of 0.05 after the same one-second delay
    /// and 0.1 s period.
    /// </summary>
    public void scrollRight(Scrollbar theScroll)
    {
        InvokeRepeating("moveRightScroll", 1.0f, 0.1f);
        scroll = theScroll;
    }

    public void moveLeftScroll()
    {
        // Scrollbar.value is clamped to 0–1. Once the end is reached, further calls leave it at 0
        // until stopMovingScroll runs.
        scroll.value = scroll.value - 0.05f;
    }

    public void moveRightScroll()
    {
        // Clamps at 1 in the same way when moving right.
        scroll.value = scroll.value + 0.05f;
    }

    /// <summary>
    /// Has to be wired to the button release. Without it the repeating calls go on forever, so the
    /// bar stays pinned at an end and blocks a later drag in the other direction.
    /// </summary>
    public void stopMovingScroll()
    {
        // CancelInvoke with a name removes every pending repetition of that method, including
        // stacked ones, so one call stops all movement in both directions.
        CancelInvoke("moveLeftScroll");
        CancelInvoke("moveRightScroll");
    }

    /// <summary>
    /// Pattern shared by all showInfo methods below. It instantiates the informer panel under
    /// TestParent and calls newTestInfo with the module color, the panel background, the white
    /// background, the test title, the Spanish instructions and the prefab of the test to start.
    /// </summary>
    public void showInfoAttentionalBlink()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(attentionColorModule, fondoPanelInfo, fondoBlanco, "Attentional Blink", "En este ejercicio encontrará una serie de letras que se le mostrarán en intervalos de 300 milisegundos cada una. Su objetivo es indicar si en la parte superior de la pantalla fueron presentadas las letras mostradas en la parte inferior de esta.", attentionalBlink);
    }
    /// <summary>
    /// Like every attention-module method, this uses attentionColorModule. Only the title, the text
    /// and the changeDetection prefab differ from the panel above.
    /// </summary>
    public void showInfoChangeDetection()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(attentionColorModule, fondoPanelInfo, fondoBlanco, "Change Detection", "En esta prueba podrá observar 2 imágenes presentándose en intervalos de 1 segundo, las imágenes pueden variar en cuanto a su contenido. Su objetivo es identificar si la imagen sufre algún cambio.", changeDetection);
    }
    public void showInfoSimonEffect()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(attentionColorModule, fondoPanelInfo, fondoBlanco, "Simon Effect", "Aparecerán dos estímulos de colores diferentes. Su objetivo es indicar el color del estímulo una vez haya aparecido.", simonEffect);
    }
    public void showInfoSpatialCueing()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        // Passes spatilCueing, the field holding the Spatial Cueing prefab. The text uses \" so
        // the word posible shows in quotes.
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(attentionColorModule, fondoPanelInfo, fondoBlanco, "Spatial Cueing", "En esta prueba observará un estímulo de color blanco que estará ubicado en la posición izquierda o derecha de su pantalla. El tamaño del estímulo es pequeño, por lo tanto, requiere bastante atención. En el centro de su pantalla podrá ver una imagen con forma de rostro la cual le indicara el \"posible\" momento y ubicación del estímulo. Esta prueba medirá su tiempo de detección y su atención.", spatilCueing);
    }
    public void showInfoStroopEffect()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        // In this text \r\n breaks the instructions into separate lines, one per section of the
        // test.
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(attentionColorModule, fondoPanelInfo, fondoBlanco, "Stroop Effect", "Esta es la famosa prueba de palabras y colores. Está compuesta por tres secciones: \r\nLa prueba de palabras, la prueba de colores y la prueba de palabras y colores. \r\nCada sección esta compuesta por 20 estímulos para un total de 60 repeticiones. \r\nSus resultados serán presentados al finalizar las tres pruebas.", stroopEffect);
    }
    /// <summary>
    /// The perception tests from here through showInfoVisualSearch use perceptionColorModule, so
    /// their panels share one header color.
    /// </summary>
    public void showInfoApparentMotion()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(perceptionColorModule, fondoPanelInfo, fondoBlanco, "Apparent Motion", "El siguiente experimento consiste en determinar el momento de movimiento aparente presentado en una figura circular. Con el indicador (+) o (-) podrá nivelar la velocidad del movimiento. Usted debe determinar la velocidad de movimiento que crea correcta para apreciar el movimiento aparente.", apparentMotion);
    }
    public void showInfoGarnerInterference()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(perceptionColorModule, fondoPanelInfo, fondoBlanco, "Garner Interference", "El siguiente experimento consiste en diferenciar si un tono de color expuesto es un tono Claro u Oscuro. \r\nSe presentarán colores difíciles de determinar.", garnerInterference);
    }
    public void showInfoMuller_LyerIllusion()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(perceptionColorModule, fondoPanelInfo, fondoBlanco, "Muller-Lyer Illusion", "Esta prueba consiste en diferenciar segmentos que visualmente pueden ser similares pero que realmente no lo son. Al final de la prueba se asignará un elemento adicional a los resultados para facilitar su interpretación.", muller_LyerIllusion);
    }
    public void showInfSignalDetection()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(perceptionColorModule, fondoPanelInfo, fondoBlanco, "Signal Detection", "El siguiente experimento está enfocado en como las personas logran detectar patrones en un espacio donde podrían detectar falsos positivos. Su objetivo consiste en discriminar las señales lineales en un estímulo que ofrece información densa.", signalDetection);
    }
    public void showInfoVisualSearch()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(perceptionColorModule, fondoPanelInfo, fondoBlanco, "Visual Search", "Este experimento consiste en encontrar un estímulo diferente a la mayoría presentados. Pertenece al módulo de percepción. Al finalizar la prueba se mostrarán los resultados correspondientes a cada una de las repeticiones de la prueba.", visualSearch);
    }
    /// <summary>
    /// The sensory memory panels, from Metacontrast Masking through Suffix Effect, use
    /// sensoryMemoryModule.
    /// </summary>
    public void showInfoMetacontrastMasking()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(sensoryMemoryModule, fondoPanelInfo, fondoBlanco, "Metacontrast Masking", "Este experimento consiste en discriminar una figura diferente en lapsos de tiempo cortos. Se presentarán en total cuatro (4) estímulos de los cuales uno (1) de ellos es diferente. Su función es determinar dónde se ubica el estímulo diferente.", metacontrastMasking);
    }
    public void showInfoModalityEffect()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(sensoryMemoryModule, fondoPanelInfo, fondoBlanco, "Modality Effect", "Esta prueba examina su memoria corto plazo. Consiste en memorizar siete (7) números diferentes que se mostrarán en intervalos de un segundo cada uno. Para realizar esta prueba debe cumplir con los siguientes requisitos:\r\n\r\n- Medios de sonido activos y con volumen preferiblemente audible.", modalityEffect);
    }
    public void showInfPartialReport()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        // Uses \n pairs to lay out the three example rows of letters with their tone levels inside
        // the panel text.
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(sensoryMemoryModule, fondoPanelInfo, fondoBlanco, "Partial Report", "Esta prueba evalúa su memoria icónica. Un tono es asociado a una posición en un arreglo de letras que forman no-palabras. Su tarea es buscar la posición correspondiente al tono presentado en cada ensayo, e indicar la no-palabra correspondiente a esta posición. La frecuencia del tono más alta corresponde a la línea superior del arreglo, el tono medio corresponde a la línea del medio y el tono más bajo corresponde a la línea inferior de este.\n\nEjemplo:\n\nTYU : Tono Alto\n\nGHJ : Tono Medio\n\nBNM : Tono Bajo\n\nEsta prueba requiere medios de sonido activos preferiblemente audibles por el sujeto que realiza la prueba.", partialReport);
    }
    public void showInfoSuffixEffect()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(sensoryMemoryModule, fondoPanelInfo, fondoBlanco, "Suffix Effect", "Esta prueba examina su memoria de corto plazo. La prueba consiste en memorizar diferentes series de números que podrá escuchar en intervalos de un segundo cada uno, para luego recuperar y escribir cada serie con ayuda de un teclado numérico. Para realizar esta prueba debe cumplir con los siguientes requisitos:\r\n\r\n- Medios de sonido activos y con volumen adecuado para ser claramente audible", suffixEffect);
    }
    /// <summary>
    /// The short-term memory panels, Brown-Peterson, Position Error and Sternberg Search, use
    /// short_termMemoryModule. This one passes the brown_Peterson prefab.
    /// </summary>
    public void showInfoBrown_Perteson()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(short_termMemoryModule, fondoPanelInfo, fondoBlanco, "Brown-Peterson", "El siguiente experimento ejemplifica como funciona nuestra memoria de corto plazo cuando se presenta otro proceso que interfiere con ella. Al inicio de cada ensayo del experimento aparecerán una serie de letras del alfabeto que deben ser memorizadas. Luego aparecerán varias palabras que pueden ser reales o no. Su tarea es decidir si la palabra presentada existe o no, para luego recordar y consignar las series de palabras previamente presentadas.", brown_Peterson);
    }
    public void showInfoPositionError()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(short_termMemoryModule, fondoPanelInfo, fondoBlanco, "Position Error", "El siguiente experimento ejemplifica el efecto de la posición serial en la memoria. Un conjunto de letras serán presentadas de de forma ordenada en la pantalla. Su tarea consiste en memorizar las letras en el orden en que fueron presentadas, para luego recuperarlas (recordarlas) y registrarlas en el mismo orden, en la casilla provista para ello.", positionError);
    }
    public void showInfoSternbergSearch()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        // The example lines after \r\n show the expected answer format directly in the panel text.
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(short_termMemoryModule, fondoPanelInfo, fondoBlanco, "Sternberg Search", "El siguiente experimento corresponde a una de las aplicaciones del experimento de Sternberg denominado \"Sternberg Search Effect\". Este experimento evalúa el funcionamiento de su memoria de corto plazo a través de la presentacion de varias series de dos estímulos numéricos. En cada serie, ambos estímulos pueden tener longitudes diferentes o iguales. Su tarea consiste en verificar la existencia de algún elemento simular entre amabas muestras e informar acerca de sus resultados a través de la opción de teclado o botón correspondiente.\r\nEjemplo:\r\n3578 en 1257 = PERTENECE (7)\r\n57689 en 1324 = NO PERTENECE.", sternbergSearch);
    }
    /// <summary>
    /// The working memory panels, from Irrelevant Speech through Phonological Similarity, use
    /// workingMemoryModule.
    /// </summary>
    public void showInfoIrrelevantSpeech()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(workingMemoryModule, fondoPanelInfo, fondoBlanco, "Irrelevant Speech Effect", "Este experimento ejemplifica el funcionamiento de su memoria de trabajo, y el efecto de la interferencia sobre ella. Se presentarán múltiples series de números simultáneos con series de palabras, bien relevantes o irrelevantes. Su tarea consiste en recordar en cada caso la serie de números  presentada a través del teclado numérico dispuesto para ello.", irrelevantSpeechEffect);
    }
    public void showInfoMemorySpan()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(workingMemoryModule, fondoPanelInfo, fondoBlanco, "Memory Span", "El objetivo de la prueba consiste en indicar las palabras que se han mostrado en el espacio predeterminado. No importa el orden en el que las indique.", memorySpan);
    }
    public void showInfoOperationSpan()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(workingMemoryModule, fondoPanelInfo, fondoBlanco, "Operation Span", "El siguiente experimento tiene como objetivo memorizar las palabras o letras que serán mostradas y al mismo tiempo evaluar de forma correcta operaciones lógico-aritméticas. Debe responder correctamente en el concepto de memorización como en las respuestas matemáticas.", operationSpan);
    }
    public void showInfoPhonologicalSimilarity()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(workingMemoryModule, fondoPanelInfo, fondoBlanco, "Phonological Similarity", "El objetivo del siguiente experimento consiste en memorizar las palabras siguiendo las indicaciones de la prueba para cada palabra. Si se presenta la palabra \"HABLE\" debe repetir la palabra anteriormente mostrada en voz alta. En caso contrario si se presenta la palabra \"SILENCIO\".", phonologicalSimilarity);
    }
    /// <summary>
    /// The memory process panels, from Encoding Specificity through Von Restorff, use
    /// memoryProcessModule.
    /// </summary>
    public void showInfoEncodingSpecificity()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(memoryProcessModule, fondoPanelInfo, fondoBlanco, "Encoding Specificity", "El siguiente experimento hace parte del módulo de proceso de memoria. Esta prueba en especifico contiene dos fases:\n\nLa primera consiste en la muestra de una serie de palabras\n\nEjemplo: TIEMPO -- HORA\n\nLa segunda consiste en la muestra de la misma serie de palabras pero con elementos faltantes\n\nEjemplo: TIEMPO -- H_ _A\n\nSu función es ingresar las letras faltantes de cada palabra según cada caso.", encodingSpecificity);
    }
    public void showInfoLevelsOfProcessing()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(memoryProcessModule, fondoPanelInfo, fondoBlanco, "Levels of processing", "El objetivo consiste en verificar e indicar la veracidad de las situaciones que serán expuestas.\n\nEjemplo\n\nPROTEGER - Sinónimo - CUIDAR ¿Verdadero? o ¿Falso?\n\nINSIGNIA - LETRAS - GHGGHH ¿La palabra cabe en las letras de la izquierda?\n\nRELUCIR - RIMA - PERCIBIR ¿Verdadero? o ¿Falso?", levelsOfProcessing);
    }
    public void showInfoSerialPosition()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(memoryProcessModule, fondoPanelInfo, fondoBlanco, "Serial Position", "El experimento Posición Serial consiste en memorizar en total 7 letras del abecedario que se mostrarán de forma aleatoria. Debe poder recordar todas las letras presentadas sin importar el orden.", serialPosition);
    }
    public void showInfoVonRestorffEffect()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(memoryProcessModule, fondoPanelInfo, fondoBlanco, "Von Restorff Effect", "El experimento Von Restorff Effect consiste en memorizar en total 7 letras del abecedario que se mostrarán de forma aleatoria. Debe poder recordar todas las letras presentadas sin importar el orden.", vonRestorffEffect);
    }
    /// <summary>
    /// The metamemory panels, False Memory, Forgot-it-all-along and Remember-Know, use
    /// metamemoryModule.
    /// </summary>
    public void showInfoFalseMemory()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(metamemoryModule, fondoPanelInfo, fondoBlanco, "False Memory", "El objetivo de la prueba consiste en indicar las palabras que se han mostrado en el espacio predeterminado. No importa el orden en que las indique.", falseMemory);
    }
    public void showInfoForgot_it_all_alongEffect()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(metamemoryModule, fondoPanelInfo, fondoBlanco, "Forgot-it-all-along Effect", "Esté experimento esta compuesto de tres (3) fases. La primera es una muestra de estímulos, en la que se mostraran palabras que contienen el siguientes formato: \r\nPISTOLA-- BALA\r\nSu función es observar atentamente las palabras.\r\nLa segunda fase consiste en nuevamente observar palabras que tendrán elementos ausentes como el siguiente ejemplo.\r\nPISTOLA-- B??A\r\nDeberá completar las letras faltantes para cada caso.\r\nPor ultimo, la tercera fase consiste en discriminar si las palabras que serán mostradas corresponden a palabras que fueron mostradas en las anteriores fases.", forgot_it_all_alongEffect);
    }
    public void showInfoRemember_Know()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(metamemoryModule, fondoPanelInfo, fondoBlanco, "Remember-Know", "El siguiente experimento está compuesto por dos fases.\n\nLa primera consiste en la muestra de una serie de palabras, usted debe seguir las indicaciones como escribir la rima o el sinónimo de la palabra mostrada en una hoja de papel.\n\nLa segunda fase consiste en indicar si la palabra fue, cree, o no se mostró.\n\nRequisitos:\n\n- Una hoja de pape\n\n- Un bolígrafo o lápiz.", remember_Know);
    }
    /// <summary>
    /// The imagery panels use imageryModule. This one passes the linkWordDemostration prefab.
    /// </summary>
    public void showInfoLinkWordDemostration()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(imageryModule, fondoPanelInfo, fondoBlanco, "Link Word Demonstration", "El siguiente experimento está compuesto por dos fases:\n\n- Contextualización del idioma, donde se intenta relacionar palabras de un idioma en otro idioma.\n\n- Pregunta de contextualización. El usuario indica los elementos de su aprendizaje de la primer fase.", linkWordDemostration);
    }
    public void showInfoMentalRotation()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(imageryModule, fondoPanelInfo, fondoBlanco, "Mental Rotation", "En el siguiente experimento deberá discriminar un grupo de imágenes que se mostrarán. Su objetivo es indicar para usted cuales son diferentes y cuales son iguales.", mentalRotation);
    }
    /// <summary>
    /// The speech and language panels use speechNLanguageModule. The two categorical perception
    /// panels differ only in title, text and prefab.
    /// </summary>
    public void showInfoCategorical_Identification()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(speechNLanguageModule, fondoPanelInfo, fondoBlanco, "Categorical Perception - Identification", "El siguiente experimento es el Categorical Perception para el componente de identificación. Su objetivo es discriminar entre dos sonidos aparentemente similares:\r\nDA y GA.\r\nLos resultados serán mostrados al finalizar la prueba.\r\nEsta prueba requiere medios de sonido activos preferiblemente audibles por el sujeto que realiza la prueba.", categoricalPerception_Identification);
    }
    public void showInfoCategorical_Discrimination()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(speechNLanguageModule, fondoPanelInfo, fondoBlanco, "Categorical Perception - Discrimination", "El siguiente experimento es el Categorical Perception para el componente de discriminación. Su objetivo es discriminar entre dos sonidos aparentemente similares:\r\nDA y GA.\r\nIndicando si son diferentes o iguales. Los resultados serán mostrados al finalizar la prueba.\r\nEsta prueba requiere medios de sonido activos preferiblemente audibles por el sujeto que realiza la prueba.", categoricalPerception_Discrimination);
    }
    public void showInfoLexicalDecision()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(speechNLanguageModule, fondoPanelInfo, fondoBlanco, "Lexical Decision", "El siguiente experimento consiste en diferenciar si una palabra expuesta existe o no.", lexicalDecision);
    }
    public void showInfoWordSuperiority()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(speechNLanguageModule, fondoPanelInfo, fondoBlanco, "Word Superiority", "El siguiente experimento pertenece al módulo Speech & Language. Durante un muy corto tiempo se mostrará una palabra de 4 letras pero con una de estas ausente. Su objetivo consiste en indicar una de las dos opciones que se presentarán para completar la palabra.", wordSuperiority);
    }
    /// <summary>
    /// The concepts panels, Absolute Identification and Implicit Learning, use conceptsModule.
    /// </summary>
    public void showInfoAbsoluteIdentification()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(conceptsModule, fondoPanelInfo, fondoBlanco, "Absolute Identification", "El siguiente experimento consiste en relacionar unos tonos de frecuencia con los botones que sean indicados. Durante cada intento usted escuchará un tono diferente el cual usted deberá relacionar con el botón que crea adecuado para cada caso. Esta prueba contiene 9 diferentes tonos de frecuencia entre 400 Hz y 600 Hz considerándose la frecuencia de 400 Hz como el tono más bajo y la frecuencia de 600 Hz como el tono más alto.", absoluteIdentification);
    }
    public void showInfoImplicitLearning()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(conceptsModule, fondoPanelInfo, fondoBlanco, "Implicit Learning", "El experimento Implicit Learning hace parte del módulo Concepts. Consiste en relacionar ubicaciones espaciales de un elemento con botones alineados en común. Su trabajo consiste en indicar para cada elemento mostrado su respectivo botón.", implicitLearning);
    }
    /// <summary>
    /// The four judgement panels use judgementModule. Decision Making, Typical Reasoning and Risky
    /// Decision show the same description and differ only in title and prefab.
    /// </summary>
    public void showInfoDecisionMaking()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(judgementModule, fondoPanelInfo, fondoBlanco, "Decision Making", "El siguiente experimento corresponde a pruebas específicas de juicio personal. Su función es responder a las siguientes preguntas.", decisionMaking);
    }
    public void showInfoTypicalReasoning()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(judgementModule, fondoPanelInfo, fondoBlanco, "Typical Reasoning", "El siguiente experimento corresponde a pruebas específicas de juicio personal. Su función es responder a las siguientes preguntas.", typicalReasoning);
    }
    public void showInfoRiskyDecision()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(judgementModule, fondoPanelInfo, fondoBlanco, "Risky Decision", "El siguiente experimento corresponde a pruebas específicas de juicio personal. Su función es responder a las siguientes preguntas.", riskyDecision);
    }
    public void showInfoMontyHall()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(judgementModule, fondoPanelInfo, fondoBlanco, "Monty Hall", "Este experimento contiene una de las más famosas aplicaciones, el reconocido concurso Let's make a deal el cual escondía un premio en una de 3 puertas presentadas. Su objetivo es intentar ganar el famoso premio.", montyHall);
    }
    /// <summary>
    /// Acuity, astigmatism and light sensitivity share one text that asks for a distance of one
    /// meter. The near vision and color vision panels below ask for 40 cm instead.
    /// </summary>
    public void showInfoVisualAcuity()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(visualSensationAndPerception, fondoPanelInfo, fondoBlanco, "Visual Acuity", "Para ejecutar esta prueba, ubíquese frente a la pantalla a un metro de distancia (1M), si utiliza lentes de visión a distancia o de visión progresiva, consérvelos.", visualAcuity);
    }
    public void showInfoAstigmatism()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(visualSensationAndPerception, fondoPanelInfo, fondoBlanco, "Astigmatism", "Para ejecutar esta prueba, ubíquese frente a la pantalla a un metro de distancia (1M), si utiliza lentes de visión a distancia o de visión progresiva, consérvelos.", astigmatism);
    }
    public void showInfoLightSensitivity()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(visualSensationAndPerception, fondoPanelInfo, fondoBlanco, "Light Sensitivity", "Para ejecutar esta prueba, ubíquese frente a la pantalla a un metro de distancia (1M), si utiliza lentes de visión a distancia o de visión progresiva, consérvelos.", lightSensitivity);
    }
    public void showInfoNearVision1()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(visualSensationAndPerception, fondoPanelInfo, fondoBlanco, "Near Vision 1", "Para ejecutar esta prueba, ubíquese frente a la pantalla a 40 centimetros de distancia (40CM), Si tiene anteojos para visión cercana o anteojos con lentes progresivos, manténgalos. Si usa lentes progresivos, levante la cabeza para mirar a través de la parte inferior de sus lentes.", nearVision1);
    }
    public void showInfoColorVision()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(visualSensationAndPerception, fondoPanelInfo, fondoBlanco, "Color Vision", "Para ejecutar esta prueba, ubíquese frente a la pantalla a 40 centimetros de distancia (40CM), Si tiene lentes para visión cercana o anteojos con lentes progresivos, manténgalos. Si usa lentes progresivos, levante la cabeza para mirar a través de la parte inferior de sus lentes.", colorVision);
    }
    /// <summary>
    /// The only panel colored with auditorySensation. It opens the audiometer prefab.
    /// </summary>
    public void showInfoAudiometer()
    {
        GameObject infoGanel = Instantiate(generalInformer, GameObject.FindWithTag("TestParent").transform);
        infoGanel.gameObject.GetComponent<TestInfo>().newTestInfo(auditorySensation, fondoPanelInfo, fondoBlanco, "Audiometer", "Esta prueba se debe realizar utilizando audífonos con sonido cómodamente perceptible. Se emulará una prueba de Audiometría que no representa resultados reales que podrían brindar equipos certificados. Siga las indicaciones durante la prueba.", audiometer);
    }

    //? Attention Module
    public GameObject attentionalBlink;
    /// <summary>
    /// Each prefab field in these module blocks is passed to newTestInfo by its matching showInfo
    /// method, for example changeDetection by showInfoChangeDetection. Leaving one unassigned gives
    /// that panel a null test to launch.
    /// </summary>
    public GameObject changeDetection;
    public GameObject simonEffect;
    public GameObject spatilCueing;
    public GameObject stroopEffect;

    //? Perception Module
    public GameObject apparentMotion;
    public GameObject garnerInterference;
    public GameObject muller_LyerIllusion;
    public GameObject signalDetection;
    public GameObject visualSearch;

    //? Sensory Memory Module
    public GameObject metacontrastMasking;
    public GameObject modalityEffect;
    public GameObject partialReport;
    public GameObject suffixEffect;

    //? Short-Term Memory Module
    public GameObject brown_Peterson;
    public GameObject positionError;
    public GameObject sternbergSearch;

    //? Working Memory Module
    public GameObject irrelevantSpeechEffect;
    public GameObject memorySpan;
    public GameObject operationSpan;
    public GameObject phonologicalSimilarity;


    //? Memory Process Module
    public GameObject encodingSpecificity;
    public GameObject levelsOfProcessing;
    public GameObject serialPosition;
    public GameObject vonRestorffEffect;

    //? Metamemory Module
    public GameObject falseMemory;
    public GameObject forgot_it_all_alongEffect;
    public GameObject remember_Know;

    //? Imagery Module
    public GameObject linkWordDemostration;
    public GameObject mentalRotation;

    //? Speech & Language Module
    public GameObject categoricalPerception_Identification;
    public GameObject categoricalPerception_Discrimination;
    public GameObject lexicalDecision;
    public GameObject wordSuperiority;

    //? Concepts & Categorization Module
    public GameObject absoluteIdentification;
    public GameObject implicitLearning;

    //? Judgement & Reasoning Module
    public GameObject decisionMaking;
    public GameObject typicalReasoning;
    public GameObject riskyDecision;
    public GameObject montyHall;

    //? Visual Sensation & Perception Module
    public GameObject visualAcuity;
    public GameObject astigmatism;
    public GameObject lightSensitivity;
    public GameObject nearVision1;
    public GameObject colorVision;

    //? Auditory System
    public GameObject audiometer;

    /* Login Element */

    public GameObject formObj;
    /// <summary>
    /// Input fields read by iniciarSesion and cleared after a successful login.
    /// </summary>
    public InputField email;
    public InputField password;
    public Button login;
    public Button register;
    /// <summary>
    /// Prefab for the single-message pop-ups in loginWithCreds. It must carry a PopUp component.
    /// </summary>
    public GameObject popUp;

    /// <summary>
    /// Shows the notification block. Nothing in this class hides it again.
    /// </summary>
    public void openNotifier()
    {
        bloqueNotify.SetActive(true);
    }

}
