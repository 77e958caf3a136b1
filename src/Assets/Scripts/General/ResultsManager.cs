using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/* Tabla de resultados con la que termina cada experimento: un encabezado por columna,
 * una fila por resultado y el resumen de respuestas correctas. Cada resultado queda en la
 * cola local (queue_request) y se sube al servidor; lo que no se pudo subir queda en cola.
 */
public class ResultsManager : MonoBehaviour
{
    public GameObject label;            //Celda de encabezado (LabelGenerator)
    public Transform headerParent;
    public GameObject setOfResult;      //Fila de resultados (ASetOfResult)
    public Transform resultsParent;
    public Text resumen;

    private string urlResults = "https://lab.example/Wundts-lab/services/mono_data/wl_res_experiment_wr.php";
    private SerialUpdateProcess sqlObj = new SerialUpdateProcess();

    public void newExperimentResult(List<string[]> results, List<string> headers, int repeticiones)
    {
        foreach (string header in headers)
        {
            Instantiate(label, headerParent).GetComponent<LabelGenerator>().newLabel(header);
        }

        int correctas = 0;
        foreach (string[] result in results)
        {
            // A row counts as correct when it reports so; the total shown is repeticiones, not the
            // number of rows.
            if (Instantiate(setOfResult, resultsParent).GetComponent<ASetOfResult>().newSetOfResult(result))
            {
                correctas++;
            }
        }
        resumen.text = "Respuestas correctas: " + correctas + " de " + repeticiones;

        // Queued before uploading, so a failed upload stays queued and the next upload retries it
        // with every other row still marked "NO".
        queueResult(results, headers);
        StartCoroutine(uploadQueuedResults());
    }

    //Guarda el resultado en la cola local con el código de grupo del docente
    private void queueResult(List<string[]> results, List<string> headers)
    {
        // Without a teacher's group code the result is stored under "N/A".
        string grupo = string.IsNullOrEmpty(SessionToken.teacher) ? "N/A" : SessionToken.teacher;
        Dictionary<string, object> body = new Dictionary<string, object>();
        body["cod_uniq_group_res"] = Guid.NewGuid().ToString();
        body["cod_grupo_docente"] = grupo;
        body["correo_usuario_res"] = SessionToken.email;
        body["experiment"] = SessionToken.experiment;
        body["headers"] = headers;
        body["results"] = results;

        // uploadQueuedResults reads the row back as 0 id, 1 URL, 2 JSON body, matching this order.
        sqlObj.insertOn("queue_request", new string[] { (string)body["cod_uniq_group_res"], urlResults, JsonSerializer.Serialize(body), "NO", grupo });
    }

    //Sube cada resultado en cola; solo se marca subido cuando el servidor lo acepta
    public IEnumerator uploadQueuedResults()
    {
        List<List<string>> pendientes = sqlObj.selectFromWhere("queue_request", "uploaded", "=", "'NO'", "");
        foreach (List<string> pendiente in pendientes)
        {
            UnityWebRequest www = new UnityWebRequest(pendiente[1], "POST");
            www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(pendiente[2]));
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
            www.SetRequestHeader("Accept", "*/*");
            www.SetRequestHeader("User-Agent", "runscope/0.1");

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                // Marked "SI" only after a request without error; failed rows stay "NO".
                sqlObj.update("queue_request", new string[] { "uploaded" }, new string[] { "SI" }, "id_req", "=", "'" + pendiente[0] + "'");
            }
            else
            {
                print(www.error);
            }
            www.Dispose();
        }
    }

    public void closeResults()
    {
        Destroy(gameObject);
    }
}
