/*
 * Checks what ResultsManager does with an experiment's rows: the table it draws, its count of
 * right answers, and the row it writes to queue_request for upload to the services, which is read
 * back through SerialUpdateProcess. Both tests empty the queue first so that Single finds exactly
 * the one new row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using WundtsLab.Host;
using Xunit;

namespace WundtsLab.Tests
{
    /// <summary>The results table every experiment ends in, and the queue of results uploaded to the services.</summary>
    public class ResultsTests : IClassFixture<Services>
    {
        private readonly SerialUpdateProcess sql = new SerialUpdateProcess();

        /// <summary>
        /// Result instantiates the results prefab under the TestParent object; each row has four
        /// fields, where the first three are shown and the last, True or False, marks whether the
        /// answer was right.
        /// </summary>
        private static void Result(params string[][] rows)
        {
            UnityEngine.Object.Instantiate(Scene.Prefab("experimentScores"), GameObject.FindWithTag("TestParent").transform)
                .GetComponent<ResultsManager>().newExperimentResult(rows.ToList(), new List<string> { "Índice", "Respuesta", "Correcta" }, 3);
        }

        [Fact]
        public void TheTableShowsEachRowRedWhereWrongCountsTheRightOnesAndQueuesTheResultWithTheGroupCode()
        {
            Lab.Menu();
            sql.freeQuery("delete from queue_request");
            SessionToken.teacher = "CV2099";
            SessionToken.experiment = "Color Vision";
            Result(new[] { "1", "12", "12", "True" }, new[] { "2", "8", "3", "False" }, new[] { "3", "5", "5", "True" });
            var shown = Lab.Shell.Changes();
            Assert.Equal(new[] { "Índice", "Respuesta", "Correcta" }, shown.Where(l => l.Contains("headerParent")).Select(l => l.Split('"')[1]));
            // Rows come back as the first three fields joined and a flag for red, and only the
            // False row is red.
            Assert.Equal(new[] { ("1 | 12 | 12", false), ("2 | 8 | 3", true), ("3 | 5 | 5", false) }, Lab.Rows());
            Assert.Contains("experimentScores(Clone)/resumen: \"Respuestas correctas: 2 de 3\"", shown);

            // The short wait lets the upload run; fields 4, 2 and 3 hold the group code, the JSON
            // payload and the sent flag, and the id in field 0 must appear in the server's
            // results.jsonl.
            Lab.Run("wait 0.1");
            List<string> queued = sql.selectFrom("queue_request").Single();
            Assert.Equal("CV2099", queued[4]);
            Assert.Contains("\"cod_grupo_docente\":\"CV2099\"", queued[2]);
            Assert.Contains("\"experiment\":\"Color Vision\"", queued[2]);
            Assert.Equal("SI", queued[3]);
            Assert.Contains(File.ReadAllLines(Path.Combine(Services.Data, "results.jsonl")), l => l.Contains(queued[0]));

            Lab.Run("click ResultsManager.closeResults");
            Assert.Empty(Lab.Rows());
        }

        [Fact]
        public void AFailedUploadStaysQueuedUntilTheSettingsPeriodicUploadSendsIt()
        {
            sql.freeQuery("delete from queue_request");
            Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER", Lab.Offline);
            Lab.Menu();
            Result(new[] { "1", "A", "B", "False" });
            Lab.Run("wait 1");
            // With the server offline the upload fails and the row stays flagged NO.
            Assert.Equal("NO", sql.selectFrom("queue_request").Single()[3]);

            Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER", Services.Url);
            // Restoring the server does not resend at once: after 119 seconds of waits in all the
            // row is still NO, and by 121 it is SI, so the periodic send falls within that window.
            Lab.Run("wait 118");
            Assert.Equal("NO", sql.selectFrom("queue_request").Single()[3]);
            Lab.Run("wait 2");
            Assert.Equal("SI", sql.selectFrom("queue_request").Single()[3]);
        }
    }
}
