using UnityEngine;
using System.Net.Mail;
using System.Net.Security;
using UnityEngine.UI;

/* General configuration menu: account data, support, session options
 * and the periodic upload of queued results.
 */
public class ConfGeneral : MonoBehaviour {

	/// <summary>
	/// The pause question is pauseTextPart1 + experiment name + pauseTextPart2.
	/// </summary>
	public static string pauseTextPart1 = "¿Está seguro que desea cerrar la prueba ";
	public static string pauseTextPart2 = "?, No se guardará su progreso.";
	public static string modalityEffect = "Memorice los siete (7) números que se mostrarán o escuchará en intervalos de un segundo. Luego escríbalos en el mismo orden con el teclado numérico. Presione continuar para iniciar";
	public GameObject userMenu; //Logbutton object to instantiate
	public GameObject popUpGeneral; // Pop up to instantiate
	public GameObject profileObj;
	public GameObject popUp;

	private GameObject currentObject;
	public Text miId;
	public Text mi_license_type;
	public Text my_expiration_date;

	public InputField correoID;

	/* This method will fill the configuration panel with the
	 * logged user's id, license type and expiration date.
	 */
	public void configurationOpened(){
		// credenciales index 0 is the id, 2 the license type and 3 the expiration date.
		miId.text = Login.instance.credenciales [0];
		mi_license_type.text = Login.instance.credenciales [2];
		my_expiration_date.text = Login.instance.credenciales [3];
	}

	void Start(){
		
		// The first upload check runs after 120 s, then every 3600 s while this object exists.
		InvokeRepeating("checkQueueResultsConstantly", 120.0f, 3600.0f);
	}
	private void checkQueueResultsConstantly(){
		print ("Checking...");
		ResultsManager	rm = new ResultsManager ();
		// The coroutine runs on this component, so destroying the panel stops any upload in
		// progress.
		StartCoroutine (rm.uploadQueuedResults ());
	}

	/* This method will send a workspace change request to the address typed by the user.
	 */
	public void sendMyIdTo(){
		// An empty address sends nothing and shows no pop up.
		if (!correoID.text.Equals ("")) {
			EmailManager em = new EmailManager ();
			string[] toWho = new string[1];
			toWho [0] = correoID.text;
			em.enviarMensajeUsuario (toWho, "READY TO CHANGE WORKSPACE");
			Instantiate (popUp, GameObject.FindWithTag ("TestParent").transform).GetComponent<PopUp> ().newPopUp ("Solicitud enviada.");
		}
	}

	/* This method will open the support contact page.
	 */
	public void openForSupport(){
		Application.OpenURL ("http://www.support-lab.example/contact.php");
	}

	/* This method of the 'Log-Button' will instantiate the 
	 * user menu with his/his data. 
	 */
	public void openUserOptions(){
		GameObject logButton = Instantiate(userMenu, GameObject.FindWithTag ("TestParent").transform);

		currentObject = logButton;
		print (currentObject.name);

	}

	/* This method will destroy the current object
	 */
	public void destroyNow(){
		Destroy (this.gameObject);
	}

	/* This method will open the pop up with information if the user wants to log out.
	 */
	public void openCloseDialog(){
		// The user menu is found by tag and destroyed after the logout dialog is opened.
		Instantiate (popUpGeneral, GameObject.FindWithTag ("TestParent").transform).GetComponent<GeneralPopUpOptions> ().newGeneralPopUp ("¿Está seguro que desea cerrar sesión?", "Si", "No",2,1);
		// Destroy the previous button log;
		Destroy (GameObject.FindWithTag ("UserMenu"));
	}

	/* This method will instantiate the profile object into the master canvas.
	 */
	public void openProfileInfo(){
		Instantiate (profileObj, GameObject.FindWithTag ("TestParent").transform);
	}
}
