/*
 * Plays each experiment as a person would, through text commands given to Lab.Run (key presses,
 * clicks, typing and waiting). The right answer is read from the experiment's own fields or from
 * the lines it showed and sounded, and the test then checks the results table. The answers list is
 * the state the helpers share: Answer appends whether a trial is answered right, and Rows later
 * compares that list entry by entry with the table's red marks. So each answered trial must add
 * exactly one entry, in trial order. xUnit builds a new instance for every test, so answers starts
 * empty each time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WundtsLab.Tests
{
    /// <summary>Attention, perception and sensory memory: each run from its card to its results table, right and wrong answers mixed.</summary>
    public class AttentionPerceptionSensoryMemoryTests
    {
        /// <summary>
        /// Entry i is true when trial i was answered right. Rows compares its first count entries
        /// with the table.
        /// </summary>
        private readonly List<bool> answers = new List<bool>();

        /// <summary>Lets time pass in small steps until the condition holds; returns what was shown and heard meanwhile.</summary>
        private static List<string> Until(System.Func<bool> ready)
        {
            List<string> seen = new List<string>();
            // Steps a quarter second at a time. The assertion fails the test after 100 steps (25
            // simulated seconds) instead of looping forever when the condition never comes.
            for (int n = 0; !ready(); n++) { Assert.True(n < 100); seen.AddRange(Lab.Run("wait 0.25")); }
            return seen;
        }

        /// <summary>The digits a person saw one by one on a text, or heard as number words.</summary>
        private static string Digits(List<string> seen, string text)
        {
            string[] words = { "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve" };
            // A line "* Sonido: cinco" gives IndexOf 4 plus 1, so "5"; a sound not in the list
            // gives -1 plus 1, so "0". For a shown line, index text.Length + 3 skips the colon,
            // space and quote, so only the first character of each text counts, and only if it is
            // a digit.
            return string.Concat(seen.Select(l => l.StartsWith("* Sonido: ") ? (System.Array.IndexOf(words, l.Substring(10)) + 1).ToString()
                : l.StartsWith(text + ": \"") && char.IsDigit(l[text.Length + 3]) ? l.Substring(text.Length + 3, 1) : ""));
        }

        /// <summary>Every third trial is answered wrong on purpose; returns the answer to give.</summary>
        private T Answer<T>(T right, T wrong)
        {
            // With Count before adding, trials 0, 2, 3, 5, 6… are right and trials 1, 4, 7… are
            // wrong, so 20 trials give 7 wrong ones.
            answers.Add(answers.Count % 3 != 1);
            return answers.Last() ? right : wrong;
        }

        /// <summary>The results table: one row per answered trial, red where the answer was wrong.</summary>
        private List<string> Rows(int count = 20)
        {
            List<(string cells, bool red)> rows = Lab.Rows();
            // Take(count) lets answers hold more entries than there are rows. Row i must be red
            // exactly where answers[i] is false.
            Assert.Equal(count, rows.Count);
            Assert.Equal(answers.Take(count).Select(a => !a), rows.Select(r => r.red));
            return rows.Select(r => r.cells).ToList();
        }

        [Fact]
        public void AttentionalBlink()
        {
            AttentionalBlink ab = Lab.Open<AttentionalBlink>("showInfoAttentionalBlink");
            for (int i = 0; i < 20; i++)
            {
                // Even trials use the on-screen buttons and odd trials use keys, so both input
                // paths are run. The 5.1 second wait lets the stimulus stream finish before the
                // answer.
                Lab.Run(i % 2 == 0 ? "click AttentionalBlink.continuarButton" : "key Space", "wait 5.1");
                string path = Lab.FieldText(ab, "stimulConstruct");
                List<string> right = new List<string>();
                // A stream holding both J and K needs two commands, and Lab.Run gets them as one
                // array.
                if (path.Contains("J")) right.Add(i % 2 == 0 ? "click AttentionalBlink.pressJButton jButton" : "key C");
                if (path.Contains("K")) right.Add(i % 2 == 0 ? "click AttentionalBlink.pressKButton kButton" : "key M");
                if (right.Count == 0) right.Add(i % 2 == 0 ? "click AttentionalBlink.pressNoneButton" : "key B");
                // A wrong answer says "none" (B) when J or K was present, and claims J (C) when
                // neither was.
                Lab.Run(Answer(right.ToArray(), new[] { path.Contains("J") || path.Contains("K") ? "key B" : "key C" }));
            }
            Lab.Run("key Space");
            Rows();
        }

        [Fact]
        public void ChangeDetection()
        {
            ChangeDetection cd = Lab.Open<ChangeDetection>("showInfoChangeDetection");
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("key Space", "wait 2");
                // diferente is read from the experiment's private field, and the second picture's
                // name must agree with it.
                bool diferente = (bool)Lab.Get(cd, "diferente");
                Assert.Equal(diferente, cd.segundoSprite.name.EndsWith("cambiada"));
                // The wrong answer clicks the button for the opposite judgement.
                Lab.Run(Answer(diferente ? "key M" : "key C", diferente ? "click ChangeDetection.sameButtonPressed" : "click ChangeDetection.differentButtonPressed"));
            }
            Lab.Run("click ChangeDetection.continuar");
            Rows();
        }

        [Fact]
        public void SimonEffect()
        {
            SimonEffect se = Lab.Open<SimonEffect>("showInfoSimonEffect");
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("click SimonEffect.continuar");
                // Waits until the red button is enabled, which is when the stimulus has its
                // colour.
                Until(() => se.redButton.interactable);
                bool rojo = Lab.FieldText(se, "respuestaCorrecta") == "ROJO";
                Assert.Equal(rojo ? "RGBA(255, 0, 0, 255)" : "RGBA(0, 0, 255, 255)", ((Color32)se.stimul.GetComponent<Image>().color).ToString());
                Lab.Run(Answer(rojo ? "key C" : "key M", rojo ? "click SimonEffect.blueButtonPressed" : "click SimonEffect.redButtonPressed"));
            }
            Lab.Run("key Space");
            Rows();
        }

        [Fact]
        public void SpatialCueingAndItsPause()
        {
            SpatialCueing sc = Lab.Open<SpatialCueing>("showInfoSpatialCueing");
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("key Space");
                // Wrong trials press as soon as the button is enabled. Right trials also wait
                // until tiempo is positive, so wrong trials end up as rows ending in " | - | -".
                bool early = Answer(false, true);
                Until(() => sc.foundButton.interactable && (early || (double)Lab.Get(sc, "tiempo") > 0));
                // On the fourth trial the pause dialog asks for confirmation, and closeThis
                // returns to the running trial.
                if (i == 3)
                {
                    Assert.Contains(Lab.Run("click SpatialCueing.pauseExperiment"), l => l.Contains("¿Está seguro que desea cerrar la prueba Spatial Cueing?"));
                    Lab.Run("click PopPauseMenu.closeThis");
                }
                Lab.Run(i % 2 == 0 ? "click SpatialCueing.found" : "key B");
            }
            Lab.Run("key Space");
            Assert.All(Rows().Where((r, i) => !answers[i]), r => Assert.EndsWith(" | - | -", r));

            Lab.Open<SpatialCueing>("showInfoSpatialCueing");
            // The second run is paused and then closed with closeAll. After 20 more seconds
            // neither the experiment nor the pause popup may still be shown.
            Lab.Run("key Space", "wait 3", "click SpatialCueing.pauseExperiment", "click PopPauseMenu.closeAll", "wait 20");
            Assert.DoesNotContain(Lab.Shell.Execute("show"), l => l.StartsWith("spatilCueing") || l.StartsWith("popUpPause"));
        }

        [Fact]
        public void StroopEffect()
        {
            StroopEffect st = Lab.Open<StroopEffect>("showInfoStroopEffect");
            string[] keys = { "key C", "key M", "key B" }, colores = { "ROJO", "AZUL", "VERDE" }, rgb = { "255, 0, 0", "0, 0, 255", "0, 255, 0" };
            for (int i = 0; i < 60; i++)
            {
                Lab.Run("key Space", i == 21 || i == 41 ? "wait 3" : "wait 0.1");
                // Words are answered by the word, colour sections by the colour the word is drawn in
                string stimul = Lab.Shown("stroopEffect(Clone)/stimul");
                // A coloured stimulus is answered by its RGBA colour and a plain word by the word
                // itself. Either way k indexes keys and colores alike (0 ROJO/C, 1 AZUL/M, 2
                // VERDE/B).
                int k = stimul.Contains("[color") ? System.Array.FindIndex(rgb, c => stimul.Contains("RGBA(" + c + ", 255)")) : System.Array.IndexOf(colores, stimul.Trim('"'));
                Assert.Equal(colores[k], Lab.FieldText(st, "respuestaCorrecta"));
                // The wrong key is the next one around, so VERDE (k = 2) is answered with key C.
                Lab.Run(Answer(keys[k], keys[(k + 1) % 3]));
            }
            Lab.Run("click StroopEffect.continuar");
            List<string> rows = Rows(60);
            // The 60 rows must split 21/20/19 over the words, colours, and words and colours
            // sections.
            Assert.Equal(new[] { 21, 20, 19 }, new[] { "| PALABRAS |", "| COLORES |", "| PALABRAS Y COLORES |" }.Select(f => rows.Count(r => r.Contains(f))));
        }

        [Fact]
        public void ApparentMotionKeepsTheSizeAndTheSpeedThePersonLeft()
        {
            ApparentMotion am = Lab.Open<ApparentMotion>("showInfoApparentMotion");
            List<string> left = new List<string>();
            for (int i = 0; i < 20; i++)
            {
                Lab.Run(i % 2 == 0 ? "key Space" : "click ApparentMotion.continuar");
                // Trial i presses i % 4 times, with Minus when i is a multiple of 3 and Plus
                // otherwise. For example, i = 3 presses Minus three times and i = 5 presses Plus
                // once.
                for (int n = 0; n < i % 4; n++) Lab.Run(i % 3 == 0 ? "key Minus" : "key Plus", "wait 0.5");
                float speed = (float)Lab.Get(am, "speed");
                // The expected row is the trial number, ten times the scale rounded, and 60 /
                // (speed × 8) RPM. A speed of 0.5 gives 15 RPM.
                left.Add((i + 1) + " | " + System.Math.Round(am.generalStimuli.transform.localScale.x * 10) + " | " + 60 / (speed * 8) + " RPM");
                // Nothing here can be wrong, so every entry is true and Rows expects no red row.
                answers.Add(true);
            }
            Lab.Run("key Space");
            Assert.Equal(left, Rows());
        }

        [Fact]
        public void GarnerInterference()
        {
            GarnerInterference gi = Lab.Open<GarnerInterference>("showInfoGarnerInterference");
            List<string> colors = new List<string>();
            for (int i = 0; i < 20; i++)
            {
                // The colour is read before answering, so entry i belongs to the trial that row i
                // describes.
                colors.Add(((Color32)gi.stimuli.color).ToString());
                bool oscuro = Lab.FieldText(gi, "respuestaCorrecta") == "OSCURO";
                Lab.Run(Answer(oscuro ? "key C" : "click GarnerInterference.claroButton", oscuro ? "key M" : "click GarnerInterference.oscuroButton"));
            }
            List<string> rows = Rows();
            // Each row is a number, two words and then that trial's colour in Color32 form.
            for (int i = 0; i < 20; i++) Assert.Matches(@"^\d+ \| \w+ \| \w+ \| " + System.Text.RegularExpressions.Regex.Escape(colors[i]) + "$", rows[i]);
        }

        [Fact]
        public void Muller_LyerIllusion()
        {
            Muller_LyerIllusion ml = Lab.Open<Muller_LyerIllusion>("showInfoMuller_LyerIllusion");
            // Takes the second coordinate of the shown size. A line ending "(30.00, 120.50)]"
            // gives "120.50)]", which is trimmed to 120.5.
            float Length(string side) { return float.Parse(Lab.Shown("muller_LyerIllusion(Clone)/" + side).Split(", ")[1].TrimEnd(')', ']'), System.Globalization.CultureInfo.InvariantCulture); }
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("key Space");
                bool izquierdo = Length("leftStimuli") > Length("rightStimuli");
                Assert.Equal(izquierdo, Lab.FieldText(ml, "respuestaCorrecta") == "IZQUIERDO");
                // The ">-<" shape must go with the left figure's lower tip being turned 180°.
                Assert.Equal(Lab.FieldText(ml, "formaestimulos").StartsWith(">-<"), Lab.Shown("muller_LyerIllusion(Clone)/leftStimuli/punta inferior").EndsWith("[giro 180°]"));
                Lab.Run(Answer(izquierdo ? "key C" : "click Muller_LyerIllusion.rightButtonPressed", izquierdo ? "key M" : "click Muller_LyerIllusion.leftButtonPressed"));
            }
            Lab.Run("click Muller_LyerIllusion.continuar");
            Rows();
        }

        [Fact]
        public void SignalDetection()
        {
            SignalDetection sd = Lab.Open<SignalDetection>("showInfSignalDetection");
            for (int i = 0; i < 20; i++)
            {
                Lab.Run(i % 2 == 0 ? "key Space" : "click SignalDetection.continuar");
                // The sprite is read before answering. After the answer, a pattern trial's sprite
                // must be the marked pattern.
                bool patron = sd.renderer.sprite.name.StartsWith("patrón");
                Lab.Run(Answer(patron ? "key C" : "key M", patron ? "click SignalDetection.notDetected" : "click SignalDetection.detectedPressed"));
                Assert.Equal(patron, sd.renderer.sprite.name.StartsWith("patrón marcado"));
            }
            Lab.Run("key Space");
            Rows();
        }

        [Fact]
        public void VisualSearchWithoutTwoDimensionalPhysics()
        {
            VisualSearch vs = Lab.Open<VisualSearch>("showInfoVisualSearch");
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("key Space", "wait 1.1");
                // Skip(1) drops the container itself. 250 shapes stay when no circle is present,
                // and 251 when the circle is added.
                List<string> shapes = Engine.Tree(vs.renderer.gameObject).Skip(1).Select(g => g.GetComponent<Image>().sprite.name).ToList();
                bool circulo = shapes.Contains("círculo");
                Assert.Equal(circulo ? 251 : 250, shapes.Count);
                Lab.Run(Answer(circulo ? "key C" : "key M", circulo ? "key M" : "key C"));
                // After an answer only the empty container remains.
                Assert.Single(Engine.Tree(vs.renderer.gameObject));
            }
            Lab.Run("key Space");
            // Column 2 decides the ending: rows marked DETECTADO end in " | NO" and the others in
            // " | N/A".
            Assert.All(Rows(), r => Assert.EndsWith(r.Split(" | ")[2] == "DETECTADO" ? " | NO" : " | N/A", r));
        }

        [Fact]
        public void MetacontrastMaskingFlashesForFourHundredthsOfASecond()
        {
            MetacontrastMasking mm = Lab.Open<MetacontrastMasking>("showInfoMetacontrastMasking");
            string[] keys = { "key G", "key B", "key H", "key N" }, clicks = { "leftUpPressed", "leftDownPressed", "rightUpPressed", "rightDownPressed" };
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("key Space", "wait 1");
                // One second in, the first four components are hidden and the last four are shown.
                Assert.Equal(new[] { false, false, false, false, true, true, true, true }, mm.testComponents.Select(c => c.gameObject.activeSelf));
                // Exactly one of the shown four has size (30, 38), and its position must equal the
                // experiment's seleccion.
                int sel = Enumerable.Range(0, 4).Single(n => Lab.Shown("metacontrastMasking(Clone)/testComponents[" + (n + 4) + "]").EndsWith("[tamaño (30.00, 38.00)]"));
                Assert.Equal(sel, (int)Lab.Get(mm, "seleccion"));
                Lab.Run("wait 0.09");
                // 0.09 seconds later the mask, when present, has replaced the targets: component 0
                // is on and component 4 is off.
                Assert.Equal(Lab.FieldText(mm, "masking") == "PRESENTE", mm.testComponents[0].gameObject.activeSelf && !mm.testComponents[4].gameObject.activeSelf);
                Lab.Run("wait 0.04");
                // A further 0.04 seconds hides everything, which is the flash length the test's
                // name states.
                Assert.DoesNotContain(mm.testComponents, c => c.gameObject.activeSelf);
                // A wrong answer picks the next position around, so 3 becomes 0.
                int a = Answer(sel, (sel + 1) % 4);
                Lab.Run(i % 2 == 0 ? keys[a] : "click MetacontrastMasking." + clicks[a]);
            }
            Lab.Run("key Space");
            Rows();
        }

        [Fact]
        public void ModalityEffectAndItsPause()
        {
            ModalityEffect me = Lab.Open<ModalityEffect>("showInfoModalityEffect");
            // The info card must show the configured text unchanged.
            Assert.Equal(ConfGeneral.modalityEffect, me.info.text);
            List<string> tipos = new List<string>();
            for (int i = 0; i < 20; i++)
            {
                List<string> seen = Lab.Run("key Space");
                // The pause on the third trial is closed again, and the trial must still finish
                // normally.
                if (i == 2) Lab.Run("click ModalityEffect.pauseExperiment", "click PopPauseMenu.closeThis");
                seen.AddRange(Until(() => me.continueButton.interactable));
                string digits = Digits(seen, "modalityEffect(Clone)/stimuli");
                // A trial whose digits came with any sound is expected as VOZ in column 3 of its
                // row, and otherwise as LETRAS.
                tipos.Add(seen.Any(l => l.StartsWith("* Sonido")) ? "VOZ" : "LETRAS");
                Assert.Equal(Lab.FieldText(me, "respuestaCorrecta"), digits);
                // A wrong answer drops the first digit, so 4721 becomes 721.
                string answer = Answer(digits, digits.Substring(1));
                // Even trials type the whole answer and odd trials tap the on-screen keyboard one
                // digit at a time.
                if (i % 2 == 0) Lab.Run("type ModalityEffect.responses " + answer);
                else Lab.Run(answer.Select(d => "click KeyBoard.setLetter " + d).ToArray());
            }
            Lab.Run("key Space");
            Assert.Equal(tipos, Rows().Select(r => r.Split(" | ")[3]));
        }

        [Fact]
        public void PartialReport()
        {
            PartialReport pr = Lab.Open<PartialReport>("showInfPartialReport");
            // Key P must sound the three tones from low to high.
            Assert.Equal(new[] { "* Sonido: tono grave", "* Sonido: tono medio", "* Sonido: tono agudo" }, Lab.Run("key P", "wait 3.1").Where(l => l.StartsWith("* Sonido")));
            // Ordered high to low, so the index of the tone heard is the line to report: high
            // gives the top line (0) and low gives the bottom line (2).
            string[] tonos = { "* Sonido: tono agudo", "* Sonido: tono medio", "* Sonido: tono grave" };
            for (int i = 0; i < 20; i++)
            {
                List<string> seen = Lab.Run(i % 2 == 0 ? "key Space" : "click PartialReport.continuar", "wait 1");
                // The shown text is quoted with escaped line breaks, so it is split on a literal
                // backslash and n to get its three lines.
                string[] lines = seen.Last(l => l.StartsWith("partialReport(Clone)/stimuli: ")).Split('"')[1].Split("\\n");
                int line = System.Array.FindIndex(tonos, t => seen.Contains(t));
                Lab.Run("wait 0.05");
                // A wrong answer reports the line below, wrapping from the last line to the first.
                string answer = Answer(lines[line], lines[(line + 1) % 3]);
                if (i % 2 == 0) Lab.Run("type PartialReport.inputText " + answer.ToLower());
                else Lab.Run(answer.Select(c => "click KeyBoard.setLetter " + c).ToArray());
            }
            Lab.Run("key Space");
            Rows();
        }

        [Fact]
        public void SuffixEffect()
        {
            SuffixEffect sf = Lab.Open<SuffixEffect>("showInfoSuffixEffect");
            for (int i = 0; i < 20; i++)
            {
                List<string> seen = Lab.Run("click SuffixEffect.continuar");
                seen.AddRange(Until(() => sf.continueButton.interactable));
                // With an empty text only lines beginning with a colon, space and quote followed
                // by a digit count. Otherwise the digits come from the number words heard.
                string digits = Digits(seen, "");
                Assert.InRange(digits.Length, 4, 6);
                // A wrong answer keeps the length: removing the second digit and appending 0 turns
                // 4821 into 4210.
                string answer = Answer(digits, digits.Remove(1, 1) + "0");
                // Here odd trials type and even trials tap the keyboard, the reverse of
                // ModalityEffect.
                if (i % 2 == 1) Lab.Run("type SuffixEffect.responses " + answer);
                else Lab.Run(answer.Select(d => "click KeyBoard.setLetter " + d).ToArray());
            }
            Lab.Run("key Space");
            Rows();
        }
    }
}
