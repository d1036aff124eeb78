using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
