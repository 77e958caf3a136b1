/* This class will contain the necessary credentials that the mobile will track
 * throught the experiment. Such as the name of the subject or the experiment that it is currently being displayed.
 */
public class SessionToken {

	/* Credentials
	 */
	public static string experiment;
	/// <summary>
	/// Static fields keep their values across experiments until overwritten. Each experiment's
	/// Start sets experiment.
	/// </summary>
	public static string subjectName;
	public static string subjectLastName;
	public static string email;
	public static string teacher;
}
