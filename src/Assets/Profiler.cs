/*
 * On Start, copies the session's subject name, last name, email and teacher from SessionToken into
 * four labels. closeInfo destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profiler : MonoBehaviour
{
    public Text subjectName;
    public Text subjectLastName;
    public Text email;
    public Text teacher;
    void Start()
    {
        newProfileInfo();
    }

    private void newProfileInfo()
    {
        subjectName.text = SessionToken.subjectName;
        subjectLastName.text = SessionToken.subjectLastName;
        email.text = SessionToken.email;
        teacher.text = SessionToken.teacher;
    }

    public void closeInfo()
    {
        Destroy(this.gameObject);
    }

}
