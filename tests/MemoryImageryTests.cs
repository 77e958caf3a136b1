/*
 * Runs memory and imagery experiments through the Lab host and checks their results rows. Trials
 * are answered right or wrong on fixed modulo patterns. The helpers read private fields by
 * reflection to build answers. Trials presses Space and lets simulated time pass with Until until
 * a named button is clickable, then calls the answer callback. An optional meanwhile callback
 * answers prompts that arrive during the wait, and it returns false so waiting goes on. Rows
 * checks the red flags and splits the cells, so tests can compare single columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WundtsLab.Tests
{
    /// <summary>Short-term, working memory, memory process, metamemory and imagery: each run from its card to its results.</summary>
    public class MemoryImageryTests
    {
        /// <summary>
        /// These are button method names, indexed by digit - '1', so '1' picks the first and '9'
        /// the last. The spellings must stay as listed.
        /// </summary>
        private static readonly string[] Block = { "firstButtonPressed", "secondButtonPressed", "thirdButtonPressed", "fourthButtonPressed", "fivethButtonPressed", "sixthButtonPressed", "seventhButtonPressed", "eightButtonPressed", "ninethButonPressed" };

        /// <summary>
        /// Reads a Button field by reflection and reports whether it can be clicked.
        /// </summary>
        private static bool On(object e, string button) { return ((Button)Lab.Get(e, button)).interactable; }
        private static string Reversed(string s) { return new string(s.Reverse().ToArray()); }

        /// <summary>Lets simulated time pass until the condition holds.</summary>
        private static void Until(Func<bool> ok, string step = "0.5")
        {
            // Gives up after 2000 waits, which at the default step of 0.5 is 1000 seconds of
            // simulated time.
            for (int i = 0; !ok(); i++) { Assert.True(i < 2000, "no llegó"); Lab.Run("wait " + step); }
        }

        /// <summary>20 trials: Space, wait until `ready` can be pressed (answering what comes meanwhile), answer; a last Space ends it.</summary>
        private static List<bool> Trials(object e, string ready, Func<int, bool> answer, Func<bool> meanwhile = null)
        {
            List<bool> right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("key Space");
                // meanwhile is asked only while ready is still off, and since it returns false it
                // never ends the wait itself.
                Until(() => On(e, ready) || meanwhile != null && meanwhile());
                right.Add(answer(i));
            }
            // The Space after the 20th answer closes the last trial and brings up the results.
            Lab.Run("key Space");
            return right;
        }

        /// <summary>The results rows: as many as answers, red exactly where the answer was wrong; their cells.</summary>
        private static List<string[]> Rows(List<bool> right)
        {
            var rows = Lab.Rows();
            Assert.Equal(right.Count, rows.Count);
            Assert.Equal(right, rows.Select(r => !r.red).ToList());
            // The cells are split on " | ", so r[3] is the fourth column.
            return rows.Select(r => r.cells.Split(" | ")).ToList();
        }

        /// <summary>Types the correct answer made over by `right`, or by `wrong`.</summary>
        private static bool Typed(object e, bool ok, Func<string, string> right, Func<string, string> wrong)
        {
            string c = Lab.FieldText(e, "respuestaCorrecta");
            // Types into the responses field of the script named by its runtime type, for example
            // "SerialPosition.responses".
            Lab.Run("type " + e.GetType().Name + ".responses " + (ok ? right(c) : wrong(c)));
            return ok;
        }

        /// <summary>Answers yes where the correct answer is `yes`, or the other way round when the answer must be wrong.</summary>
        private static bool Says(object e, string yes, bool ok, string yesCommand, string noCommand)
        {
            Lab.Run((Lab.FieldText(e, "respuestaCorrecta") == yes) == ok ? yesCommand : noCommand);
            return ok;
        }

        /// <summary>Study phase (Space, until continue is back), then Space and n items of 8 s, each typed as `answer` makes it; the expected user cells.</summary>
        private static List<string> Study(object e, int n, Func<int, string, (string type, string row)> answer)
        {
            Lab.Run("key Space");
            // The study phase is waited out in 10-second steps, which allows up to 20000 seconds.
            Until(() => On(e, "continueButton"), "10");
            Lab.Run("key Space", "wait 3");
            var users = new List<string>();
            for (int i = 0; i < n; i++)
            {
                var a = answer(i, Lab.FieldText(e, "respuestaCorrecta"));
                users.Add(a.row);
                // Each item gets eight seconds after typing before the next one is read.
                Lab.Run("type " + e.GetType().Name + ".responses " + a.type, "wait 8");
            }
            return users;
        }

        /// <summary>The two missing letters typed (t), and the word the row then shows.</summary>
        private static (string, string) Gap(string c, string t) { return (t, c[0] + (t == "" ? "__" : t.ToUpper()) + c[3]); }

        /// <summary>Clicks the blocks holding the shown words (any order), or three of them and another.</summary>
        private static bool Blocks(object e, bool ok)
        {
            string c = Lab.FieldText(e, "respuestaCorrecta");
            // The block for the first digit of the answer must show the first word of the current
            // stimulus group.
            Assert.Equal(((List<string[]>)Lab.Get(e, "diccionarioDeestimulos"))[(int)Lab.Get(e, "stimuliGroup")][0], ((Text)Lab.Get(e, "blockText" + c[0])).text);
            // A right answer clicks the digits in reverse, since the order does not matter. A
            // wrong one clicks the first three and then the lowest digit not in the answer; for
            // example, "2574" clicks 2, 5, 7 and then 1.
            foreach (char d in ok ? Reversed(c) : c.Substring(0, 3) + "123456789".First(x => !c.Contains(x)))
                Lab.Run("click " + e.GetType().Name + "." + Block[d - '1']);
            return ok;
        }

        [Fact]
        public void BrownPeterson()
        {
            var e = Lab.Open<Brown_Peterson>("showInfoBrown_Perteson");
            int k = 0, hits = 0;
            var tests = new List<string>();
            var rows = Rows(Trials(e, "continueButton", i =>
            {
                // The fourth cell expected for this row counts the hits from the prompts answered
                // during the wait, out of longInt. The count is reset for the next trial.
                tests.Add(hits + " de " + Lab.Get(e, "longInt") + " Correctos");
                hits = 0;
                // Wrong trials type AEI instead of the expected letters.
                foreach (char ch in i % 3 != 1 ? Lab.FieldText(e, "respuestaCorrecta") : "AEI") Lab.Run("click KeyBoard.setLetter " + ch);
                return i % 3 != 1;
            }, () =>
            {
                if (!On(e, "existeButton")) return false;
                // The test treats a dicSelector below 30 as a real item. It alternates C and M,
                // and counts a hit whenever its answer agrees.
                bool real = (int)Lab.Get(e, "dicSelector") < 30, says = k++ % 2 == 0;
                if (real == says) hits++;
                Lab.Run(says ? "key C" : "key M");
                return false;
            }));
            Assert.Equal(tests, rows.Select(r => r[3]));
        }

        [Fact]
        public void PositionErrorWithPauseResumed()
        {
            var e = Lab.Open<PositionError>("showInfoPositionError");
            Assert.Contains("popUpPause(Clone)/mensaje: \"¿Está seguro que desea cerrar la prueba Position Error?, No se guardará su progreso.\"", Lab.Run("click PositionError.pauseExperiment"));
            Assert.Contains("popUpPause(Clone): (cerrado)", Lab.Run("click PopPauseMenu.closeThis"));
            // After the pause is closed the experiment goes on. Wrong answers type the expected
            // text reversed.
            Rows(Trials(e, "continueButton", i => Typed(e, i % 3 != 1, c => c.ToLower(), Reversed)));
        }

        [Fact]
        public void SternbergSearch()
        {
            var e = Lab.Open<SternbergSearch>("showInfoSternbergSearch");
            // Key C answers PERTENECE and M the other choice.
            Rows(Trials(e, "perteneceButton", i => Says(e, "PERTENECE", i % 3 != 1, "key C", "key M")));
        }

        [Fact]
        public void IrrelevantSpeechEffect()
        {
            var e = Lab.Open<IrrelevantSpeechEffect>("showInfoIrrelevantSpeech");
            var heard = new List<string>();
            var rows = Rows(Trials(e, "continueButton", i =>
            {
                string c = Lab.FieldText(e, "respuestaCorrecta");
                heard.Add(Lab.FieldText(e, "idiomaVoz"));
                // Right trials click the digits reversed. Wrong ones drop the first digit and
                // append the lowest unused digit.
                foreach (char d in i % 3 != 1 ? Reversed(c) : c.Substring(1) + "123456789".First(x => !c.Contains(x))) Lab.Run("click KeyBoard.setLetter " + d);
                return i % 3 != 1;
            }));
            // Each row's fourth cell must name the voice language read on that trial.
            Assert.Equal(heard, rows.Select(r => r[3]));
        }

        [Fact]
        public void MemorySpan()
        {
            var e = Lab.Open<MemorySpan>("showInfoMemorySpan");
            Rows(Trials(e, "continueButton", i => Blocks(e, i % 3 != 1)));
        }

        [Fact]
        public void OperationSpan()
        {
            var e = Lab.Open<OperationSpan>("showInfoOperationSpan");
            int m = 0, good = 0;
            var math = new List<string>();
            var rows = Rows(Trials(e, "continueButton", i =>
            {
                // Each trial's fourth cell is expected to count correct operation answers out of
                // 4.
                math.Add(good + " de 4");
                good = 0;
                return Blocks(e, i % 3 != 1);
            }, () =>
            {
                if (!On(e, "correctButton")) return false;
                // The test treats a selectorOperacionMatematicas below 10 as true. Every third
                // prompt is answered the other way, so only agreeing answers count.
                bool truth = (int)Lab.Get(e, "selectorOperacionMatematicas") < 10, says = m++ % 3 != 0;
                if (truth == says) good++;
                Lab.Run(says ? "click OperationSpan.correctAnswer" : "click OperationSpan.wrongAnswer");
                return false;
            }));
            Assert.Equal(math, rows.Select(r => r[3]));
        }

        [Fact]
        public void PhonologicalSimilarity()
        {
            var e = Lab.Open<PhonologicalSimilarity>("showInfoPhonologicalSimilarity");
            Rows(Trials(e, "continueButton", i => Blocks(e, i % 3 != 1)));
        }

        [Fact]
        public void EncodingSpecificity()
        {
            var e = Lab.Open<EncodingSpecificity>("showInfoEncodingSpecificity");
            // The 44 gaps cycle through the real letters, "xy" and an empty answer. Only the real
            // letters are right, so the rows where i % 3 is 0 are not red.
            var users = Study(e, 44, (i, c) => Gap(c, new[] { c.Substring(1, 2), "xy", "" }[i % 3]));
            Assert.Equal(users, Rows(Enumerable.Range(0, 44).Select(i => i % 3 == 0).ToList()).Select(r => r[1]));
        }

        [Fact]
        public void LevelsOfProcessing()
        {
            var e = Lab.Open<LevelsOfProcessing>("showInfoLevelsOfProcessing");
            Rows(Trials(e, "perteneceButton", i => Says(e, "VERDADERO", i % 3 != 1, "click LevelsOfProcessing.pertenece", "click LevelsOfProcessing.noPertenece")));
        }

        [Fact]
        public void SerialPosition()
        {
            var e = Lab.Open<SerialPosition>("showInfoSerialPosition");
            // Right answers type the expected text reversed; wrong ones drop its first character.
            Rows(Trials(e, "continueButton", i => Typed(e, i % 3 != 1, Reversed, c => c.Substring(1))));
        }

        [Fact]
        public void VonRestorffEffect()
        {
            var e = Lab.Open<VonRestorffEffect>("showInfoVonRestorffEffect");
            // Wrong answers drop the first character and repeat the new first one at the end.
            Rows(Trials(e, "continueButton", i => Typed(e, i % 3 != 1, Reversed, c => c.Substring(1) + c[1])));
        }

        [Fact]
        public void FalseMemoryRunsMemorySpan()
        {
            var e = Lab.Open<MemorySpan>("showInfoFalseMemory");
            // This card opens a MemorySpan script on an object whose name starts with falseMemory.
            Assert.StartsWith("falseMemory", e.gameObject.name);
            Rows(Trials(e, "continueButton", i => Blocks(e, i % 3 != 1)));
        }

        [Fact]
        public void ForgotItAllAlongEffect()
        {
            var e = Lab.Open<Forgot_it_all_alongEffect>("showInfoForgot_it_all_alongEffect");
            // Both lists are read before the study phase; they are used to check phase 3 below.
            var fase1 = (List<string>)Lab.Get(e, "fase1");
            var fase3 = (List<string>)Lab.Get(e, "fase3");
            var users = Study(e, 44, (i, c) => Gap(c, new[] { c.Substring(1, 2), "XY", "" }[i % 3]));
            Lab.Run("key Space");
            for (int i = 0; i < 44; i++)
            {
                // Phase 2 alternates yes and no over 44 items. None of these is red, so all 88
                // rows are expected plain.
                users.Add(i % 2 == 0 ? "SI" : "NO");
                Lab.Run(i % 2 == 0 ? "click Forgot_it_all_alongEffect.yesPressed" : "click Forgot_it_all_alongEffect.noPressed");
            }
            var rows = Rows(Enumerable.Repeat(true, 88).ToList());
            Assert.Equal(users, rows.Select(r => r[2]));
            // The row whose fifth cell starts with RIEL must show TREN in its fourth.
            Assert.Equal("TREN", rows.First(r => r[4].StartsWith("RIEL"))[3]);
            // Phase 3: a pair is suggested as shown exactly when phase 1 showed it without "????"
            foreach (var r in rows.Skip(44))
                Assert.Equal(fase1[fase3.IndexOf(r[4])].Contains("????") ? "No" : "Si", r[3]);
        }

        [Fact]
        public void RememberKnowWithPauseClosingAll()
        {
            Lab.Open<Remember_Know>("showInfoRemember_Know");
            // The pause comes five seconds after Space. closeAll then ends the experiment, so 120
            // seconds later nothing has been shown.
            Lab.Run("key Space", "wait 5", "click Remember_Know.pauseExperiment");
            Assert.Contains("remember_Know(Clone): (cerrado)", Lab.Run("click PopPauseMenu.closeAll"));
            Assert.Empty(Lab.Run("wait 120"));

            var e = Lab.Open<Remember_Know>("showInfoRemember_Know");
            var fase1 = (List<string>)Lab.Get(e, "fase1");
            Lab.Run("key Space");
            // Each study stimulus line ends with " -- RIMA" or " -- SINÓNIMO".
            Assert.Matches(" -- (RIMA|SINÓNIMO)\"$", Lab.Run("wait 3").Single(l => l.Contains("/stimuli:")));
            Until(() => On(e, "continueButton"), "10");
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                // A yes answer is given when the word's shown state agrees with ok; it alternates
                // between fuePressed and creePressed, and noPressed gives the no answer.
                bool shown = Lab.FieldText(e, "respuestaCorrecta") == "Fue mostrada", ok = i % 3 != 1, yes = shown == ok;
                right.Add(ok);
                Lab.Run("click Remember_Know." + (yes ? (i % 2 == 0 ? "fuePressed" : "creePressed") : "noPressed"));
            }
            foreach (var r in Rows(right))
                Assert.Equal(fase1.Any(f => f.StartsWith(r[1] + " -- ")) ? "Fue mostrada" : "No fue mostrada", r[3]);
        }

        [Fact]
        public void LinkWordDemostration()
        {
            var e = Lab.Open<LinkWordDemostration>("showInfoLinkWordDemostration");
            // Wrong trials type perro, and the row then shows PERRO.
            var users = Study(e, 20, (i, c) => (i % 3 == 1 ? "perro" : c.ToLower(), i % 3 == 1 ? "PERRO" : c));
            var rows = Rows(Enumerable.Range(0, 20).Select(i => i % 3 != 1).ToList());
            Assert.Equal(users, rows.Select(r => r[1]));
            Assert.All(rows, r => Assert.Contains("\\n", r[3])); // the sample's line breaks, escaped: one row a line
        }

        [Fact]
        public void MentalRotation()
        {
            var e = Lab.Open<MentalRotation>("showInfoMentalRotation");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                // Each Space must show a new renderer2 image.
                Assert.Contains(Lab.Run("key Space"), l => l.Contains("/renderer2: [imagen imagenesDisponibles["));
                right.Add(i % 3 != 1);
                // Key M answers "different", so it is pressed when diferente equals the wanted
                // correctness.
                Lab.Run((bool)Lab.Get(e, "diferente") == (i % 3 != 1) ? "key M" : "key C");
            }
            // Trials 1, 4, 7, 10, 13, 16 and 19 are wrong, so the summary reads 13 de 20.
            Assert.Contains("experimentScores(Clone)/resumen: \"Respuestas correctas: " + right.Count(r => r) + " de 20\"", Lab.Run("key Space"));
            Rows(right);
        }
    }
}
