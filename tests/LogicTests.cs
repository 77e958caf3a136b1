/*
 * Calls the general logic helpers and a notice component directly, outside the host's scene. The
 * random helpers are sampled 300 times, so an excluded value would very likely show up. The
 * comparison helpers are checked on matching and non-matching pairs. The notice test builds the
 * needed UI parts by hand before calling newNotifyElement.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WundtsLab.Tests
{
    public class LogicTests
    {
        private readonly OperacionesLogicasGenerales olg = new OperacionesLogicasGenerales();

        [Fact]
        public void RandomChoicesNeverRepeatWhatTheyMustAvoid()
        {
            for (int n = 0; n < 300; n++)
            {
                Assert.NotEqual(2, olg.getRandomNoRepeat(0, 4, 2));
                // Drawing from 0 to 5 while avoiding 0, 3 and 1 may only give 2 or 4, so the upper
                // bound 5 is never returned.
                int r = olg.getPredefinedRandomNoRepeatNumbers(0, 5, new List<int> { 0, 3, 1 });
                Assert.Contains(r, new[] { 2, 4 });
                Assert.DoesNotContain(olg.getPredefinedNoRepeatRandom("0123456789", "2468"), "2468");
            }
        }

        [Fact]
        public void StringComparisonsFollowTheirRules()
        {
            // buscarMatching holds when any position matches, as "abc" and "xxc" share c at index
            // 2. compararCadenaCompleta holds for the same letters in any order, and fails when a
            // letter differs or repeats.
            Assert.True(olg.buscarMatching("abc", "xxc"));
            Assert.False(olg.buscarMatching("abc", "xyz"));
            Assert.True(olg.compararCadenaCompleta("321", "123"));
            Assert.False(olg.compararCadenaCompleta("124", "123"));
            Assert.False(olg.compararCadenaCompleta("112", "123"));
        }

        [Fact]
        public void ANoticeTintsItsBackgroundAndLeavesItsIcon()
        {
            NotifyElement notice = new GameObject("notify").AddComponent<NotifyElement>();
            notice.notifyText = notice.gameObject.AddComponent<Text>();
            notice.go = notice.close = notice.gameObject.AddComponent<Button>();
            notice.notifyIcon = new GameObject("icon").AddComponent<Image>();
            notice.notifyBackground = new GameObject("background").AddComponent<Image>();
            // Every field the method touches is set first: text, both buttons, icon and
            // background.
            notice.newNotifyElement("Aviso", true, true, null, new Color32(10, 20, 30, 255), 1, "https://wlab.example");
            Assert.Equal(new Color32(10, 20, 30, 255).ToString(), ((Color32)notice.notifyBackground.color).ToString());
            // The background takes the colour passed in, while the icon stays white.
            Assert.Equal(Color.white, notice.notifyIcon.color);
        }
    }
}
