using System.IO;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    public class CocoonTests
    {
        const string Selection = "Select the 3D solids to convert.";

        static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

        [Fact]
        public void BothModesAskTheirQuestionsWithTheMakersTableAndKeepNothingAfterAnEmptySelection()
        {
            using (var session = new Session())
            {
                session.Bundle();
                string output = session.Type(null, "CocoonMaker", "", "",
                    "Cocoon", "", "Beams", "", "", "", "", "", "",
                    "Cocoon", "", "Plates", "", "", "", "",
                    "LIST");
                Assert.Equal(2, Count(output, "Lookup table loaded.\n" + Selection));
                Assert.Equal(1, Count(output, "Expect odd sections"));
                Assert.Equal(1, Count(output, "Direction tolerance"));
                Assert.Equal(2, Count(output, "Layer for beams created."));
                Assert.Equal(2, Count(output, "Layer for solids not converted created."));
                Assert.DoesNotContain("aborting", output);
                Assert.EndsWith("Command: LIST\nLayer 0 colour 7\nCommand: \n", output);
            }
        }

        [Fact]
        public void ABoxOfAListedSectionBecomesABeamAlongItsLongAxisAndAnUnlistedBoxStays()
        {
            using (var session = new Session())
            {
                session.Bundle();
                string output = session.Type(null, "CocoonMaker", "", "",
                    "BOX", "1000,5000,0", "1203,10000,133", "BOX", "0,0,0", "3000,100,77",
                    "Cocoon", "", "Beams", "No", "", "3", "", "Yes", "ALL", "LIST");
                var beams = Regex.Matches(output, @"StraightBeam layer Cocoon_Beams profile (.*) start \((.*)\) end \((.*)\)");
                Assert.Single(beams);
                Assert.Equal("AS-NZS Universal Beam#@§@#UB 200x25.4", beams[0].Groups[1].Value);
                Assert.Equal(new[] { "1101.5,10000,66.5", "1101.5,5000,66.5" }, new[] { beams[0].Groups[2].Value, beams[0].Groups[3].Value }.OrderBy(p => p));
                Assert.Contains("3DSOLID layer Cocoon_Converted extents (1000,5000,0) (1203,10000,133)", output);
                Assert.Contains("3DSOLID layer Cocoon_NotConverted extents (0,0,0) (3000,100,77)", output);
                Assert.Contains("Layer Cocoon_Converted colour 3\nLayer Cocoon_NotConverted colour 1\nLayer Cocoon_Beams colour 5\nLayer Cocoon_Plates colour 2", output);
            }
        }

        [Fact]
        public void TheMakersTableWrittenWithADecimalCommaFindsTheSectionOnEitherMachine()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            using (var session = new Session())
            {
                session.Bundle();
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    string[] beam = { "BOX", "1000,5000,0", "1203,10000,133", "Cocoon", "", "Beams", "", "", "", "", "", "ALL", "LIST" };
                    string output = session.Type(null, new[] { "CocoonMaker", "", "" }.Concat(beam).ToArray());
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    output += session.Type(null, beam);
                    Assert.Equal(2, Count(output, "StraightBeam layer Cocoon_Beams profile AS-NZS Universal Beam#@§@#UB 200x25.4"));
                }
                finally { Thread.CurrentThread.CurrentCulture = culture; }
            }
        }

        [Theory]
        [InlineData("Beams", "", "", "", "", "")]
        [InlineData("Plates", "", "", "")]
        public void AFlatBoxBecomesAPlateOfItsThickness(params string[] answers)
        {
            using (var session = new Session())
            {
                session.Bundle();
                string output = session.Type(null, new[] { "BOX", "0,1000,0", "2000,2400,10", "Cocoon", "" }.Concat(answers).Concat(new[] { "ALL", "LIST" }).ToArray());
                Assert.Matches(@"Plate layer Cocoon_Plates corners( \((0|2000),(1000|2400),(0|10)\)){4} thickness 10\n", output);
                Assert.Contains("3DSOLID layer Cocoon_Converted", output);
                Assert.DoesNotContain("StraightBeam", output);
            }
        }

        [Fact]
        public void AnInvalidKeywordOrARefusedNumberIsAskedAgain()
        {
            using (var session = new Session())
            {
                session.Bundle();
                string output = session.Type(null, "Cocoon", "", "Bricks", "Plates", "-1", "0.5", "0", "3", "", "");
                Assert.Equal(2, Count(output, "Extract the solids as"));
                Assert.Equal(2, Count(output, "Tolerance of the section figures in %"));
                Assert.Equal(2, Count(output, "Tripod ratio"));
                Assert.Contains(Selection, output);
            }
        }

        [Fact]
        public void AMissingLookupTableLeavesTheBuiltInSections()
        {
            using (var session = new Session())
            {
                session.Bundle();
                string output = session.Type(null, "Cocoon", Path.Combine(session.Folder, "none.csv"), "Plates", "", "", "", "");
                Assert.Contains("Lookup table not found, using the built-in sections!\n" + Selection, output);
            }
        }

        [Fact]
        public void AMissingOrIncompleteLanguagePackIsReported()
        {
            using (var session = new Session())
            {
                Assert.Contains("Language pack not found, cannot continue without, aborting!", session.Type(null, "Cocoon", "", "", "", "", ""));
                string pack = Path.Combine(session.Bundle(), "languagepacks", "languagecocoon.txt");
                File.WriteAllLines(pack, File.ReadAllLines(pack).Take(27));
                Assert.Contains("Language pack seems to be incomplete, aborting!", session.Type(null, "Cocoon", "", "", "", "", ""));
            }
        }
    }
}
