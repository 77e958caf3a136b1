/*
 * Coroutine that asks a location service for this machine's public IP, country and region and
 * stores them in licenseObject. The caller must run it with StartCoroutine and wait for it to end
 * before reading those values. On a request error it only prints the error, so the fields keep
 * their earlier values, which are empty strings at first.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using server;

/* Cliente REST que consulta la geolocalización del equipo (ip, país, región)
 * que se envía al registrar un nuevo puesto de trabajo.
 */
public class RestClient : MonoBehaviour
{
    public LicenseObject licenseObject = new LicenseObject();

    private string urlLocation = "https://lab-services.example/lab/Wundts-lab/services/mono_data/wl_get_location.php";

    public IEnumerator startGettingInfo()
    {
        UnityWebRequest www = new UnityWebRequest(urlLocation, "GET");
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Accept", "*/*");
        www.SetRequestHeader("User-Agent", "runscope/0.1");

        yield return www.SendWebRequest();

        if (www.error == null)
        {
            JsonData jsonvale = JsonMapper.ToObject(www.downloadHandler.text);
            licenseObject.Ip_global = jsonvale["ip"].ToString();
            licenseObject.setCountry_name(jsonvale["country_name"].ToString());
            licenseObject.setRegion(jsonvale["region"].ToString());
        }
        else
        {
            print(www.error);
        }
    }
}
