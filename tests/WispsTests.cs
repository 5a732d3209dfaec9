/*
 * Drives the Wisps scene through Session command lines. It adds groups through the manager, adds
 * wisps through each group clone, advances frames, and saves and loads through SampleSaveManager,
 * then reads the scene tree directly. State flattens every region's groups and wisps into one
 * string, so a snapshot taken at save can be compared after load. Each Session except the restart
 * one empties the shared PlayerPrefs file, so only that test reads an earlier save.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Wisps scene: groups and their wisps, how they move, and saving and restoring the whole tree.
    /// </summary>
    public class WispsTests
    {
        /// <summary>
        /// Callers append "1" or "2" with no space, so the called member's name ends in the region
        /// number.
        /// </summary>
        private const string Add = "call Canvas/WispGroupManager WispGroupManager.OnClickAddGroup";
        private const string Wisp = "WispGroup.OnClickAddWisp";
        /// <summary>
        /// With two Group1 clones, this path reaches the one that SaveThenChange's later asserts
        /// show gets the wisps: the first.
        /// </summary>
        private const string G1 = "call Canvas/WispGroupManager/WispRegion1/Group1(Clone) " + Wisp;
        private const string G2 = "call Canvas/WispGroupManager/WispRegion2/Group2(Clone) " + Wisp;
        private const string Save = "call Canvas/SampleSaveManager SampleSaveManager.OnClickSave";
        private const string Load = "call Canvas/SampleSaveManager SampleSaveManager.OnClickLoad";
        private Session wisps = new Session("Wisps");

        /// <summary>
        /// Group is the child index under the region; wispCircle is the transform whose children
        /// are the wisps.
        /// </summary>
        private Transform Circle(int region, int group = 0)
        {
            return wisps.Find("Canvas/WispGroupManager/WispRegion" + region).transform.GetChild(group).GetComponent<WispGroup>().wispCircle;
        }

        private Image Image(int region, int group = 0, int wisp = 0)
        {
            return Circle(region, group).GetChild(wisp).GetComponent<Image>();
        }

        /// <summary>
        /// Each region's groups: circle turn, then each wisp's kind, position, turn (a wisp one's:
        /// a wisp two saves none) and colour.
        /// </summary>
        private string State()
        {
            // Regions are joined by "|" and groups by ";". Each group gives its circle's rotated
            // up vector, then each wisp's name, local position, rotated up vector (zero for
            // non-WispOne) and colour. Vector3 text has two decimals, so equality holds to that
            // precision.
            return string.Join("|", new[] { 1, 2 }.Select(r => string.Join(";", wisps.Find("Canvas/WispGroupManager/WispRegion" + r).transform.Cast<Transform>()
                .Select(g => g.GetComponent<WispGroup>().wispCircle).Select(c => (c.localRotation * Vector3.up).ToString()
                    + string.Concat(c.Cast<Transform>().Select(w => w.name + w.localPosition + (w.GetComponent<WispOne>() ? w.localRotation * Vector3.up : Vector3.zero)
                        + w.GetComponent<Image>().color))))));
        }

        [Fact]
        public void GroupsAddWispsOfTheirKindOnTheCircle120UnitsAboveTheCentre()
        {
            // One 0.5 s frame turns the circle 10°, so 20° a second.
            wisps.Run(Add + "1", Add + "2", "set Canvas/WispGroupManager/WispRegion1/Group1(Clone) Transform.localPosition 50,-30,0", "frame 1 0.5");
            Assert.Equal(10f, Circle(1).localEulerAngles.z, 3);
            wisps.Run(G1, G2);
            var one = Circle(1).GetChild(0);
            Assert.Equal("WispOne(Clone)", one.name);
            Assert.True(one.GetComponent<WispOne>().enabled);
            // The circle has already turned 10°, yet the new wisp sits straight above the moved
            // centre: -30 + 120 = 90.
            Assert.Equal("(50.00, 90.00, 0.00)", one.position.ToString());
            Assert.Equal("WispTwo(Clone)", Circle(2).GetChild(0).name);
            // The untouched group 2 gives (0, 120, 0), so its centre is at the origin.
            Assert.Equal("(0.00, 120.00, 0.00)", Circle(2).GetChild(0).position.ToString());
        }

        [Fact]
        public void WispOneSpinsAndTakesANewColourEveryTwoSeconds()
        {
            wisps.Run(Add + "1", G1);
            var one = Image(1);
            Color colour = one.color;
            float angle = one.transform.localEulerAngles.z;
            // Four 0.5 s frames make exactly 2 s: the colour has not changed yet. Wisp and circle
            // each turned 40°; +360 and % 360 undo the wrap.
            wisps.Run("frame 4 0.5");
            Assert.Equal(colour, one.color);
            Assert.Equal(40f, (one.transform.localEulerAngles.z - angle + 360) % 360, 2);
            Assert.Equal(40f, Circle(1).localEulerAngles.z, 2);
            // A fifth frame takes the timer to 2.5 s, past 2 s, so the colour changes.
            wisps.Run("frame 1 0.5");
            Assert.NotEqual(colour, one.color);
        }

        [Fact]
        public void WispTwoFadesOutAndInAtOneUnitASecond()
        {
            wisps.Run(Add + "2", G2);
            var two = Image(2);
            Color start = two.color;
            // Alpha starts at 1 and moves 0.5 per frame, turning back at 0 and 1: 0.5, 0, 0.5, 1,
            // 0.5.
            float[] alphas = Enumerable.Range(0, 5).Select(i =>
            {
                wisps.Run("frame 1 0.5");
                return two.color.a;
            }).ToArray();
            Assert.Equal(new[] { 0.5f, 0f, 0.5f, 1f, 0.5f }, alphas);
            Assert.Equal(new Color(start.r, start.g, start.b, 0.5f), two.color);
        }

        /// <summary>
        /// Two groups 1 (two wisps, then none) and a group 2 with one wisp, run 1.5 s and saved, so the
        /// wisp ones' timers stand at 1.5 s and the wisp two fades in at alpha 0.5; then changed.
        /// </summary>
        private string SaveThenChange()
        {
            // Three 0.5 s frames make 1.5 s. The wisp two goes 1 → 0.5 → 0 → 0.5 and is fading in
            // when saved.
            wisps.Run(Add + "1", Add + "1", Add + "2", G1, G1, G2, "frame 3 0.5", Save);
            string saved = State();
            // A third group, another wisp one and 1 s more, so Load has something to undo.
            wisps.Run(Add + "2", G1, "frame 2 0.5");
            Assert.NotEqual(saved, State());
            return saved;
        }

        [Fact]
        public void LoadRestoresEveryGroupAndWispInOrder()
        {
            string saved = SaveThenChange();
            // A zero-second frame keeps timers and angles from moving before State is read.
            wisps.Run(Load, "frame 1 0");
            Assert.Equal(saved, State());
            Assert.Equal(0, Circle(1, 1).childCount);
        }

        [Fact]
        public void RestoredWispsResumeTheirTimerAndFadeAndGroupsAddTheirKind()
        {
            SaveThenChange();
            // Half a second later, alpha goes from 0.5 to 1, so the fade resumes inward. The wisp
            // one's timer reaches 2.0 s with no colour change, then 2.5 s with a change. A timer
            // reset at load would stand at only 1 s.
            wisps.Run(Load, "frame 1 0");
            Color colour = Image(1).color;
            wisps.Run("frame 1 0.5");
            Assert.Equal(1f, Image(2).color.a);
            Assert.Equal(colour, Image(1).color);
            wisps.Run("frame 1 0.5");
            Assert.NotEqual(colour, Image(1).color);
            // New wisps go after the restored ones: index 2 in group 1 and index 1 in group 2.
            wisps.Run(G1, G2);
            Assert.Equal("WispOne(Clone)", Circle(1).GetChild(2).name);
            Assert.Equal("WispTwo(Clone)", Circle(2).GetChild(1).name);
        }

        [Fact]
        public void TheSaveOutlivesARestartOfTheHost()
        {
            string saved = SaveThenChange();
            // A fresh runner on a newly loaded scene; only the kept PlayerPrefs file carries the
            // save across.
            wisps = new Session("Wisps", keepPrefs: true);
            wisps.Run(Load, "frame 1 0");
            Assert.Equal(saved, State());
        }
    }
}
