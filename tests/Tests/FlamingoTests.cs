using System.Globalization;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class FlamingoTests
    {
        const string Profile = "AS-NZS Universal Beam#@§@#UB 200x25.4";
        static readonly string[] TwoBeams = { "BEAM", Profile, "0,0,0", "5000,0,0", "BEAM", Profile, "0,3000,0", "0,3000,4000" };
        const string AlongX = "_FlamingoLayer block Flamingo__# at (2500,0,189.342) ";
        const string Upright = "_FlamingoLayer block Flamingo__# at (0,3000,4187.763) ";
        const string FacingTop = "x-axis (1,0,0) normal (0,0,1) ", FacingCorner = "x-axis (-0.707,0.707,0) normal (0.577,0.577,0.577) ";

        /// <summary>The joint on the beams with the given handles, then the answers to its nine prompts (empty: the default).</summary>
        static string[] Joint(string beams, params string[] answers) =>
            new[] { "JOINT Flamingo", beams }.Concat(answers).Concat(Enumerable.Repeat("", 9 - answers.Length)).ToArray();

        /// <summary>The tag references that the last LIST shows, with the block's id part as "#".</summary>
        static string[] Tags(string output) =>
            Regex.Matches(output.Substring(output.LastIndexOf("Command: LIST")), @"INSERT layer (.*)")
                .Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, @"Flamingo__\d+", "Flamingo__#")).ToArray();

        static string Type(Session session, params string[][] steps) => session.Type(null, steps.SelectMany(s => s).ToArray());

        [Fact]
        public void TagsEachBeamAboveItsCentreWithTheChosenLinesAndReplacesABeamsTagWhenRunAgain()
        {
            using (var session = new Session())
            {
                string output = Type(session, TwoBeams, Joint("ALL", "ProfSectionName", "Layer", "24", "", "", "3", "", "", "Hello"), new[] { "LIST" });
                Assert.Equal(new[]
                {
                    AlongX + FacingTop + "text \"UB 200x25.4\\P0\\PCenter X: 2500 Y: 0 Z: 0\\PHello\" colour 3 attribute acTagCam",
                    Upright + FacingTop + "text \"UB 200x25.4\\P0\\PCenter X: 0 Y: 3000 Z: 2000\\PHello\" colour 3 attribute acTagCam",
                }, Tags(output));
                Assert.Contains("Flamingo(s) found to update: 2", output);
                Assert.Contains("Layer _FlamingoLayer colour 7", output);

                output = Type(session, TwoBeams, Joint("ALL"), Joint("5", "", "", "0", "", "", "", "", "", "Again"), new[] { "LIST" });
                string first = Regex.Match(output, @"block (Flamingo__\d+) at \(2500").Groups[1].Value;
                Assert.Contains("Block erased: " + first, output);
                Assert.Equal(new[]
                {
                    Upright + FacingTop + "text \"AS-NZS Universal Beam#@§@#UB 200x25.4\\PUB 200x25.4\\PAS-NZS Universal Beam\\P\" colour 1 attribute acTagCam",
                    AlongX + FacingTop + "text \"AS-NZS Universal Beam#@§@#UB 200x25.4\\PUB 200x25.4\\PAgain\" colour 1 attribute acTagCam",
                }, Tags(output));
            }
        }

        [Fact]
        public void WithoutABeamTheJointIsRefusedAndNoTagIsMade()
        {
            using (var session = new Session())
            {
                string output = session.Type(null, "BOX", "0,0,0", "1,1,1", "JOINT Flamingo", "ALL", "JOINT Flamingo", "", "LIST");
                Assert.Equal(2, Regex.Matches(output, "\nPlease select at least one Beam!\nCommand: ").Count);
                Assert.Empty(Tags(output));
                Assert.DoesNotContain("_FlamingoLayer", output);
            }
        }

        [Fact]
        public void ATagThatTheUserErasedIsMadeAgainWhenTheRuleRunsAgain()
        {
            using (var session = new Session())
            {
                string tag = Regex.Match(Type(session, TwoBeams, Joint("5"), new[] { "LIST" }), @"\n(\w+) INSERT").Groups[1].Value;
                string output = Type(session, TwoBeams, Joint("5"), new[] { "ERASE", tag }, Joint("5"), new[] { "LIST" });
                Assert.Contains("Block erased: Flamingo__", output);
                Assert.Equal(new[] { AlongX + FacingTop }, Tags(output).Select(t => t.Substring(0, t.IndexOf("text"))));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("de-DE")]
        public void WithAttributeSyncOffAnEarlierTagTurnsToTheNewViewAsWellOnEitherMachine(string culture)
        {
            var previous = Thread.CurrentThread.CurrentCulture;
            using (var session = new Session())
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                    string output = Type(session, TwoBeams, Joint("5"), new[] { "VPOINT 1,1,1" }, Joint("6"), new[] { "LIST" });
                    Assert.DoesNotContain("ATTSYNC", output);
                    Assert.Equal(new[] { AlongX + FacingCorner, Upright + FacingCorner }.Select(t => t.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)),
                        Tags(output).Select(t => t.Substring(0, t.IndexOf("text"))));
                }
                finally { Thread.CurrentThread.CurrentCulture = previous; }
            }
        }

        [Fact]
        public void WithAttributeSyncAnEarlierTagTurnsToTheNewView()
        {
            using (var session = new Session())
            {
                string output = Type(session, TwoBeams, Joint("5", "", "", "", "1"), new[] { "VPOINT 1,1,1" }, Joint("6", "", "", "", "1"), new[] { "LIST" });
                Assert.Contains("ATTSYNC block Flamingo__", output);
                string[] tags = Tags(output);
                Assert.Equal(2, tags.Length);
                Assert.StartsWith(AlongX + FacingCorner, tags[0]);
                Assert.StartsWith(Upright + FacingCorner, tags[1]);
            }
        }
    }
}
