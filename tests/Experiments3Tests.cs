using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WundtsLab.Tests
{
    /// <summary>Experiments, part 3: each run from its card through every trial to its results table.</summary>
    public class Experiments3Tests
    {
        private static T Open<T>(string card) where T : MonoBehaviour
        {
            Lab.Menu();
            Lab.Run("click MainMenu.showInfo" + card, "click TestInfo.startTest");
            return Lab.Live<T>();
        }

        private static string G(object script, string field) { return Lab.Get(script, field)?.ToString(); }

        /// <summary>One row per answer, red exactly where the answer was wrong.</summary>
        private static void Check(List<bool> right)
        {
            List<(string cells, bool red)> rows = Lab.Rows();
            Assert.Equal(right.Count, rows.Count);
            Assert.Equal(right.Select(r => !r), rows.Select(r => r.red));
        }

        private static List<string> Cells() { return Lab.Rows().Select(r => r.cells).ToList(); }

        [Fact]
        public void CategoricalPerceptionIdentification()
        {
            var x = Open<CategoricalPerception_Identification>("Categorical_Identification");
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                string heard = G(x, "respuestaCorrecta");
                Assert.Contains("* Sonido: voces[" + (heard == "DA" ? 0 : 1) + "]", Lab.Run("wait 1"));
                if (i == 4) Assert.Contains("* Sonido: voces[" + (heard == "DA" ? 0 : 1) + "]", Lab.Run("click CategoricalPerception_Identification.repeatPressed", "wait 1"));
                right.Add(i % 3 != 0);
                Lab.Run((heard == "DA") == right[i] ? "key C" : "key M");
            }
            Check(right);
        }

        [Fact]
        public void CategoricalPerceptionDiscriminationAndItsPause()
        {
            var x = Open<CategoricalPerception_Discrimination>("Categorical_Discrimination");
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                var heard = Lab.Run("wait 2").Where(l => l.StartsWith("* Sonido")).ToList();
                if (i == 3)
                {
                    Assert.Contains(Lab.Run("click CategoricalPerception_Discrimination.pauseExperiment"), l => l.Contains("Categorical Perception-Discrimination"));
                    heard = Lab.Run("click PopPauseMenu.closeThis", "click CategoricalPerception_Discrimination.repeatPressed", "wait 2").Where(l => l.StartsWith("* Sonido")).ToList();
                }
                bool same = G(x, "respuestaCorrecta") == "MISMO";
                Assert.Equal(same ? 1 : 2, heard.Distinct().Count());
                right.Add(i % 4 != 1);
                Lab.Run(same == right[i] ? "key C" : "key M");
            }
            Check(right);
            Assert.Equal("Categorical Perception-Discrimination", SessionToken.experiment);
        }

        [Fact]
        public void LexicalDecisionStartsByItself()
        {
            var x = Open<LexicalDecision>("LexicalDecision");
            var right = new List<bool>();
            for (int i = 0; i < 21; i++)
            {
                right.Add(i % 3 != 2);
                Lab.Run((G(x, "respuestaCorrecta") == "ES PALABRA") == right[i] ? "key C" : "key M");
            }
            Check(right.Take(20).ToList());
        }

        [Fact]
        public void WordSuperiorityWithTheKeyboard()
        {
            var x = Open<WordSuperiority>("WordSuperiority");
            Lab.Run("key Space");
            var right = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                Assert.Contains(Lab.Run("wait 3.05"), l => l.StartsWith("wordSuperiority(Clone)/info: \"Opciones: "));
                if (i == 0) Assert.Contains("* Animación: increase", Lab.Run("click KeyBoard.setLetter X", "key Space", "click KeyBoard.backPressed"));
                string options = ((List<string>)Lab.Get(x, "listaOpciones"))[(int)Lab.Get(x, "opcionestimulo")];
                right.Add(i % 4 != 0);
                Lab.Run("click KeyBoard.setLetter " + options[right[i] ? 0 : 1], "key Space");
            }
            Check(right);
        }
    }
}
