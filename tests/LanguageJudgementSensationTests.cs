/*
 * Drives experiments through the Lab host as a participant would: open the card, start, answer
 * every trial, then read the results table off the screen. Most tests pick their wrong trials in
 * advance with a modulo pattern over the trial index. They read the experiment's private expected
 * answer by reflection to press the right or the wrong control. Check then compares the rows' red
 * flags with that list. Some tests also use the pause menu or a repeat button, or read sound lines
 * the shell prints. One counts lines in a results file under Services.Data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WundtsLab.Tests
{
    /// <summary>Speech and language, concepts, judgement, visual sensation and the audiometer: each run from its card through every trial to its results table.</summary>
    public class LanguageJudgementSensationTests
    {
        /// <summary>One row per answer, red exactly where the answer was wrong.</summary>
        private static void Check(List<bool> right)
        {
            List<(string cells, bool red)> rows = Lab.Rows();
            Assert.Equal(right.Count, rows.Count);
            // A row is red when its answer was wrong, so the expected flags are the negation of
            // right; for example, right [true, false] expects [not red, red].
            Assert.Equal(right.Select(r => !r), rows.Select(r => r.red));
        }

        private static List<string> Cells() { return Lab.Rows().Select(r => r.cells).ToList(); }

        [Fact]
        public void CategoricalPerceptionIdentification()
        {
            var x = Lab.Open<CategoricalPerception_Identification>("showInfoCategorical_Identification");
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                string heard = Lab.FieldText(x, "respuestaCorrecta");
                // The syllable DA plays voces[0] and the other plays voces[1], and the sound line
                // appears within one second of simulated time.
                Assert.Contains("* Sonido: voces[" + (heard == "DA" ? 0 : 1) + "]", Lab.Run("wait 1"));
                // On the fifth trial the repeat button must replay the same sound before the
                // answer is given.
                if (i == 4) Assert.Contains("* Sonido: voces[" + (heard == "DA" ? 0 : 1) + "]", Lab.Run("click CategoricalPerception_Identification.repeatPressed", "wait 1"));
                // The trials where i % 3 is 0 are answered wrongly: 0, 3, 6, 9, 12, 15 and 18,
                // which makes 7 of 20.
                right.Add(i % 3 != 0);
                // Key C answers DA and M the other syllable. C is pressed exactly when "heard is
                // DA" equals the wanted correctness, so a false entry yields the opposite key.
                Lab.Run((heard == "DA") == right[i] ? "key C" : "key M");
            }
            Check(right);
        }

        [Fact]
        public void CategoricalPerceptionDiscriminationAndItsPause()
        {
            var x = Lab.Open<CategoricalPerception_Discrimination>("showInfoCategorical_Discrimination");
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                // Two seconds let both sounds of the pair play, and only their sound lines are
                // kept.
                var heard = Lab.Run("wait 2").Where(l => l.StartsWith("* Sonido")).ToList();
                if (i == 3)
                {
                    // On the fourth trial the pause popup must name the experiment. Closing it and
                    // pressing repeat replays the pair, so the sounds are collected again.
                    Assert.Contains(Lab.Run("click CategoricalPerception_Discrimination.pauseExperiment"), l => l.Contains("Categorical Perception-Discrimination"));
                    heard = Lab.Run("click PopPauseMenu.closeThis", "click CategoricalPerception_Discrimination.repeatPressed", "wait 2").Where(l => l.StartsWith("* Sonido")).ToList();
                }
                bool same = Lab.FieldText(x, "respuestaCorrecta") == "MISMO";
                // A MISMO pair plays one distinct sound, and any other pair plays two distinct
                // sounds.
                Assert.Equal(same ? 1 : 2, heard.Distinct().Count());
                // Trials 1, 5, 9, 13 and 17 are answered wrongly.
                right.Add(i % 4 != 1);
                Lab.Run(same == right[i] ? "key C" : "key M");
            }
            Check(right);
            // The session token still names this experiment after its results are shown.
            Assert.Equal("Categorical Perception-Discrimination", SessionToken.experiment);
        }

        [Fact]
        public void LexicalDecisionStartsByItself()
        {
            // No Space press follows, because this experiment takes keys right after startTest.
            var x = Lab.Open<LexicalDecision>("showInfoLexicalDecision");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                // Trials 2, 5, 8, 11, 14 and 17 are answered wrongly.
                right.Add(i % 3 != 2);
                // Key C answers ES PALABRA and M the other choice.
                Lab.Run((Lab.FieldText(x, "respuestaCorrecta") == "ES PALABRA") == right[i] ? "key C" : "key M");
            }
            Check(right);
        }

        [Fact]
        public void WordSuperiorityWithTheKeyboard()
        {
            var x = Lab.Open<WordSuperiority>("showInfoWordSuperiority");
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                // Each trial needs just over three seconds of simulated time before the info line
                // lists the options.
                Assert.Contains(Lab.Run("wait 3.05"), l => l.StartsWith("wordSuperiority(Clone)/info: \"Opciones: "));
                // On the first trial, typing a letter, pressing Space and then the keyboard's back
                // button must play the increase animation. Check still expects only 20 rows
                // afterwards.
                if (i == 0) Assert.Contains("* Animación: increase", Lab.Run("click KeyBoard.setLetter X", "key Space", "click KeyBoard.backPressed"));
                // listaOpciones is indexed by opcionestimulo. Below, character 0 of that entry is
                // typed as the right answer and character 1 as the wrong one.
                string options = ((List<string>)Lab.Get(x, "listaOpciones"))[(int)Lab.Get(x, "opcionestimulo")];
                // Trials 0, 4, 8, 12 and 16 are answered wrongly.
                right.Add(i % 4 != 0);
                Lab.Run("click KeyBoard.setLetter " + options[right[i] ? 0 : 1], "key Space");
            }
            Check(right);
        }

        [Fact]
        public void AbsoluteIdentificationNineTones()
        {
            // Services is disposed when the test ends. uploads counts the lines tagged
            // wl_res_absolute_ide_wr, and gives 0 while the file does not exist.
            using var services = new Services();
            string stored = System.IO.Path.Combine(Services.Data, "results.jsonl");
            System.Func<int> uploads = () => System.IO.File.Exists(stored) ? System.IO.File.ReadLines(stored).Count(l => l.Contains("\"wl_res_absolute_ide_wr\"")) : 0;
            // Earlier tests may already have written uploads, so only the increase is checked.
            int before = uploads();
            var x = Lab.Open<AbsoluteIdentification>("showInfoAbsoluteIdentification");
            // Before Space, the ninth button plays voces[8], which is the tone number minus one.
            // This press adds no row, since Check expects only the 20 trial answers.
            Assert.Contains("* Sonido: voces[8]", Lab.Run("click AbsoluteIdentification.tone9Pressed"));
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                // The tone number is the text from index 5 of respuestaCorrecta onward, and voces
                // is indexed by that number minus one.
                int tone = int.Parse(Lab.FieldText(x, "respuestaCorrecta").Substring(5));
                Assert.Contains("* Sonido: voces[" + (tone - 1) + "]", Lab.Run("wait 1"));
                right.Add(i % 3 != 1);
                // The wrong button is the next tone, wrapping 9 to 1. For example, tone 4 gives
                // tone5Pressed and tone 9 gives tone1Pressed. Trials 1, 4, 7, 10, 13, 16 and 19
                // are wrong.
                Lab.Run("click AbsoluteIdentification.tone" + (right[i] ? tone : tone % 9 + 1) + "Pressed", "key Space");
            }
            Check(right);
            Lab.Run("wait 1");
            // The extra second lets the results be built, and exactly one new upload line must
            // follow.
            Assert.Equal(before + 1, uploads()); // one upload, when the results are built
        }

        [Fact]
        public void ImplicitLearningAlignsTheDot()
        {
            var x = Lab.Open<ImplicitLearning>("showInfoImplicitLearning");
            // The button press before Space is not counted, since Check expects only the 20 trial
            // answers.
            Lab.Run("click ImplicitLearning.left1Pressed", "key Space");
            string[] buttons = { "left1Pressed", "left2Pressed", "right2Pressed", "right1Pressed" };
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                Lab.Run("wait 1");
                string dot = Lab.Shown("implicitLearning(Clone)/stimuli");
                // Takes the number after "[lugar (" up to the first comma, parsed with the
                // invariant culture so the decimal point does not depend on locale. For example,
                // "[lugar (-80, 0" gives -80, which must equal the integer location field.
                float loc = float.Parse(dot.Substring(dot.IndexOf("[lugar (") + 8).Split(',')[0], System.Globalization.CultureInfo.InvariantCulture);
                Assert.Equal((int)Lab.Get(x, "location"), loc);
                // Zones run from the left: -63 or less is 0, -62 to below 0 is 1, 0 to 62 is 2,
                // and above 62 is 3. For example, -70 picks left1Pressed and 30 picks
                // right2Pressed.
                int zone = loc <= -63 ? 0 : loc < 0 ? 1 : loc <= 62 ? 2 : 3;
                right.Add(i % 4 != 3);
                // A wrong answer takes the next zone, wrapping 3 to 0. Trials 3, 7, 11, 15 and 19
                // are wrong.
                Lab.Run("click ImplicitLearning." + buttons[right[i] ? zone : (zone + 1) % 4], "key Space");
            }
            Check(right);
        }

        [Fact]
        public void DecisionMakingFiveQuestions()
        {
            Lab.Open<DecisionMaking>("showInfoDecisionMaking");
            // Key C records SI and M records NO. No row may be red whatever the choice, as Check
            // is given all true.
            Lab.Run("key C", "key M", "key C", "key C", "key M");
            Check(Enumerable.Repeat(true, 5).ToList());
            Assert.Equal(new[] { "1 | SI", "2 | NO", "3 | SI", "4 | SI", "5 | NO" }, Cells());
        }

        [Fact]
        public void TypicalReasoningEightAnswers()
        {
            Lab.Open<TypicalReasoning>("showInfoTypicalReasoning");
            string[] buttons = { "imposible", "nadaProbable", "muyPocoProbable", "pocoProbable", "probablemente", "quizasSi", "muyProbable", "totalmenteCierto" };
            // Twelve presses cycle through the eight buttons. Row 12 is press index 11, and 11 % 8
            // is 3, so it shows POCO PROBABLE.
            for (int i = 0; i < 12; i++) Lab.Run("click TypicalReasoning." + buttons[i % 8] + "ButtonPressed");
            Check(Enumerable.Repeat(true, 12).ToList());
            Assert.Equal("1 | IMPOSIBLE", Cells()[0]);
            Assert.Equal("8 | TOTALMENTE CIERTO", Cells()[7]);
            Assert.Equal("12 | POCO PROBABLE", Cells()[11]);
        }

        [Fact]
        public void RiskyDecisionTwelveQuestions()
        {
            Lab.Open<RiskyDecisions>("showInfoRiskyDecision");
            // M is pressed on questions 1, 4, 7 and 10 and records B; C records A. For example, i
            // = 3 gives "4 | B".
            for (int i = 0; i < 12; i++) Lab.Run(i % 3 == 0 ? "key M" : "key C");
            Check(Enumerable.Repeat(true, 12).ToList());
            Assert.Equal(Enumerable.Range(0, 12).Select(i => i + 1 + (i % 3 == 0 ? " | B" : " | A")), Cells());
        }

        [Fact]
        public void MontyHallDoors()
        {
            var x = Lab.Open<MontyHall>("showInfoMontyHall");
            string[] names = { "IZQUIERDA", "CENTRAL", "DERECHA" }, opens = { "openLeftDoor", "openCenterDoor", "openRightDoor" };
            var right = new List<bool>();
            Lab.Run("key Space");
            for (int i = 0; i < 20; i++)
            {
                // preResponse indexes the doors in the same order as names and opens: left,
                // centre, right. The first pick cycles left, centre, right by trial.
                int car = (int)Lab.Get(x, "preResponse"), first = i % 3;
                Lab.Run("click MontyHall." + opens[first]);
                Button[] doors = { x.leftDoor, x.centerDoor, x.rightDoor };
                // After the first pick exactly two doors must still be clickable.
                Assert.Equal(2, doors.Count(d => d.interactable));
                // The second pick is the first clickable door that is the car, except on trials 2,
                // 6, 10, 14 and 18, where it is the first clickable door that is not. A trial
                // counts as right when this pick is the car.
                int second = Enumerable.Range(0, 3).First(d => doors[d].interactable && (d == car) == (i % 4 != 2));
                right.Add(second == car);
                Lab.Run("click MontyHall." + opens[second]);
                // Once the second door is clicked, all three doors must show as open. The centre
                // door's image must show the car only when the car was behind it.
                Assert.All(doors, d => Assert.Equal("puertaAbierta", d.image.sprite.name));
                Assert.Equal(car == 1 ? "car" : "goat", x.centerImg.sprite.name);
                Lab.Run("key Space");
            }
            Check(right);
            // Trial 0 picked the left door first, so the first row starts with IZQUIERDA.
            Assert.StartsWith("1 | IZQUIERDA | ", Cells()[0]);
        }

        /// <summary>Arrow keys: the right one for the direction the figure is turned to on screen (keys by turn 0°, 90°, 180°, 270°), or a wrong one.</summary>
        private static void Arrows(string stimuli, string[] keys, string pattern)
        {
            foreach (char c in pattern)
            {
                string shown = Lab.Shown(stimuli);
                // d is the quarter turn: the degrees after "[giro " divided by 90, or 0 when no
                // turn is shown. For example, "[giro 180°" gives d = 2.
                int d = shown.Contains("[giro ") ? int.Parse(shown.Split("[giro ")[1].Split('°')[0]) / 90 : 0;
                // An 'r' presses the key for d; any other character presses the key for the next
                // turn, wrapping from 3 to 0.
                Lab.Run("key " + keys[c == 'r' ? d : (d + 1) % 4]);
            }
        }

        [Fact]
        public void VisualAcuityBothEyes()
        {
            Lab.Open<VisualAcuity>("showInfoVisualAcuity");
            Assert.Equal("Visual Acuity", SessionToken.experiment);
            // The keys are listed for 0°, 90°, 180° and 270° turns. The expected rows show three
            // misses for the left eye and none for the right, in line with the three trailing w's
            // of the first part and the all-r second part.
            Arrows("visualAcuity(Clone)/stimuli", new[] { "RightArrow", "UpArrow", "LeftArrow", "DownArrow" }, "wrrwww" + "rrrrrrr");
            // One row per eye is expected, and neither is red.
            Check(new List<bool> { true, true });
            Assert.Equal(new[] { "Izquierdo | 60 | 3", "Derecho | 10 | 0" }, Cells()); // the left eye saw 60 and missed 50
        }

        [Fact]
        public void LightSensitivityBothEyes()
        {
            Lab.Open<LightSensitivity>("showInfoLightSensitivity");
            Assert.Equal("Light Sensitivity", SessionToken.experiment);
            string[] keys = { "DownArrow", "RightArrow", "UpArrow", "LeftArrow" };
            Arrows("lightSensitivity(Clone)/stimuli", keys, "rrwww"); // the left eye sees 205, then misses 155 three times
            Assert.Matches(@"\[color RGBA\(94, 94, 94, 255\)\] \[letra 30\]", Lab.Shown("lightSensitivity(Clone)/stimuli")); // the right eye starts afresh, smaller
            Arrows("lightSensitivity(Clone)/stimuli", keys, "rwwrrrr" + "r");
            Check(new List<bool> { true, true });
            // The rows give the eye, the level reached and a count; this test expects the left eye
            // at 205% with 3 and the right eye at 55% with 0.
            Assert.Equal(new[] { "Izquierdo | 205% | 3", "Derecho | 55% | 0" }, Cells());
        }

        [Fact]
        public void AstigmatismTwoEyes()
        {
            Lab.Open<Astigmatism>("showInfoAstigmatism");
            // Key C records SI and key M records NO.
            Lab.Run("key C", "key M");
            // Here red marks a finding rather than a wrong key: the SI row is red and carries
            // Astigmatismo posible.
            Check(new List<bool> { false, true });
            Assert.Equal(new[] { "1 | SI | Astigmatismo posible | Ojo Izquierdo", "2 | NO | Sin Astigmatismo | Ojo Derecho" }, Cells());
        }

        [Fact]
        public void NearVision1AndItsPause()
        {
            Lab.Open<NearVision1>("showInfoNearVision1");
            Assert.Equal("Near Vision 1", SessionToken.experiment);
            Assert.Contains(Lab.Run("click NearVision1.pauseExperiment"), l => l.StartsWith("popUpPause(Clone)/mensaje: ") && l.Contains("Near Vision 1"));
            // Closing only the pause popup leaves the experiment running, so the key press below
            // still records its single row.
            Assert.Contains("popUpPause(Clone): (cerrado)", Lab.Run("click PopPauseMenu.closeThis"));
            Lab.Run("key C");
            Assert.Equal(new[] { "1 | SI | Vision > 40CM" }, Cells());
        }

        [Fact]
        public void ColorVisionSixPlates()
        {
            var x = Lab.Open<ColorVision>("showInfoColorVision");
            var right = new List<bool>();
            Lab.Run("key Space");
            for (int i = 0; i < 6; i++)
            {
                string number = Lab.FieldText(x, "respuestaCorrecta");
                // The plate's sprite index is the position of the expected number in that list.
                // For example, 15 gives imagenesColorVision[2].
                Assert.Equal("imagenesColorVision[" + "12 29 15 97 16 ".Split(' ').ToList().IndexOf(number) + "]", x.render.sprite.name);
                right.Add(i % 2 == 0);
                // Even trials type the expected digits. Odd trials type a single 8, which is taken
                // as wrong.
                foreach (char digit in right[i] ? number : "8") Lab.Run("click KeyBoard.setLetter " + digit);
                Lab.Run("key Space");
            }
            Check(right);
        }

        [Fact]
        public void AudiometerFourPhasesAndItsPause()
        {
            Lab.Open<Oscillator>("showInfoAudiometer");
            // Pausing, then choosing closeAll, shuts the audiometer itself.
            Assert.Contains("audiometer(Clone): (cerrado)", Lab.Run("click Oscillator.pauseExperiment", "click PopPauseMenu.closeAll"));
            // No audiometer line and no sound may appear in the three seconds after closing.
            Assert.DoesNotContain(Lab.Run("wait 3"), l => l.Contains("audiometer") || l.Contains("Sonido"));
            Lab.Open<Oscillator>("showInfoAudiometer");
            Assert.Equal("Audiometro", SessionToken.experiment);
            // The first tone plays only after the play button is pressed, following the two-second
            // wait.
            var heard = Lab.Run("wait 2", "click Oscillator.reproducirTonoButton", "wait 3");
            string[] marks = { "X ", "O ", "□ ", "Δ " };
            var expected = new List<string>();
            for (int phase = 0; phase < 4; phase++)
            {
                var grid = new string[10, 7];
                for (int hz = 0; hz < 7; hz++)
                {
                    // Only two frequencies miss: the first frequency of phase 0 misses once, and
                    // the last frequency of phase 3 misses ten times and is never answered yes.
                    // Every other frequency is answered yes at once.
                    int misses = phase == 0 && hz == 0 ? 1 : phase == 3 && hz == 6 ? 10 : 0;
                    for (int n = 0; n < misses; n++) heard.AddRange(Lab.Run("click Oscillator.noResponse", "wait 3"));
                    if (misses < 10) heard.AddRange(Lab.Run("click Oscillator.siResponse", "wait 3"));
                    // The grid row is the number of misses, capped at 9. One miss puts X in row
                    // "2%". Ten misses put "<Δ" in row "10%", with no yes mark.
                    grid[System.Math.Min(misses, 9), hz] = misses < 10 ? marks[phase] : "<Δ";
                }
                // Each phase gives ten level rows, with "--" where no mark fell, plus a NEXT
                // separator row. Four phases therefore make 44 rows.
                for (int v = 0; v < 10; v++) expected.Add(v + 1 + "% | " + string.Join(" | ", Enumerable.Range(0, 7).Select(h => grid[v, h] ?? "--")));
                expected.Add("# | # | N | E | X | T | # | #");
            }
            Assert.Equal(expected, Cells());
            // The collected lines must include the mask sound and the 8000 Hz tone.
            Assert.Contains("* Sonido: mask", heard);
            Assert.Contains("* Sonido: audio8000hz", heard);
        }
    }
}
