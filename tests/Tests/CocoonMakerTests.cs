using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class CocoonMakerTests
    {
        /// <summary>Runs CocoonMaker with the typed paths of the profile list and the lookup table (empty: the pack's default).</summary>
        static string CocoonMaker(Session session, string input, string output) => session.Type(null, "CocoonMaker", input, output);

        [Fact]
        public void WritesTheFiguresOfEachProfilesSolidToTheDefaultLookupTable()
        {
            using (var session = new Session())
            {
                string bundle = session.Bundle();
                string input = session.File("profiles.txt", text: "AS-NZS Universal Beam;UB 200x25.4\nAS-NZS SHS - CF C350;SHS 100x100x5.0\nAS-NZS_EA;EA 90x90x8\n");

                string output = CocoonMaker(session, input, "");
                Assert.Contains("Lookup table written.", output);
                string[][] rows = File.ReadAllLines(Path.Combine(bundle, "cocoonlookup.csv")).Select(l => l.Split(';')).ToArray();
                Assert.Equal(new[] { "UB 200x25.4", "SHS 100x100x5.0", "EA 90x90x8" }, rows.Select(r => r[1]));
                var sizes = new[] { new[] { 203.0, 133 }, new[] { 100.0, 100 }, new[] { 90.0, 90 } };
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(13, rows[i].Length);
                    double depth = sizes[i][0], width = sizes[i][1], length = Math.Sqrt(double.Parse(rows[i][12]));
                    double volume = depth * width * length, aboutTheAxis = volume * (depth * depth + width * width) / 12;
                    Assert.InRange(length, 1235.813 + 123, 1235.813 + 813);
                    Assert.Equal(volume, double.Parse(rows[i][10]), 6);
                    Assert.Equal(aboutTheAxis / volume, double.Parse(rows[i][2]) / volume, 6);
                    Assert.Equal(aboutTheAxis / volume, double.Parse(rows[i][9]) / volume, 6);
                    Assert.Equal(Math.Sqrt(aboutTheAxis / volume), double.Parse(rows[i][6]), 6);
                }
            }
        }

        [Fact]
        public void AnExistingLookupTableIsLeftAsItWas()
        {
            using (var session = new Session())
            {
                session.Bundle();
                string table = session.File("table.csv", text: "earlier");
                string output = CocoonMaker(session, session.File("profiles.txt", text: "AS-NZS_EA;EA 90x90x8"), table);
                Assert.Contains("The lookup table exists already and was left as it was!", output);
                Assert.Equal("earlier", File.ReadAllText(table));
            }
        }

        [Fact]
        public void AMissingProfileListStopsWithoutWritingATable()
        {
            using (var session = new Session())
            {
                session.Bundle();
                string table = Path.Combine(session.Folder, "table.csv");
                string output = CocoonMaker(session, Path.Combine(session.Folder, "none.txt"), table);
                Assert.Contains("The file with the profiles does not exist!", output);
                Assert.DoesNotContain("Lookup table written.", output);
                Assert.False(File.Exists(table));
            }
        }

        [Fact]
        public void AProfileWithoutASolidCancels()
        {
            using (var session = new Session())
            {
                session.Bundle();
                string table = Path.Combine(session.Folder, "table.csv");
                string output = CocoonMaker(session, session.File("profiles.txt", text: "AS-NZS_EA;EA 90x90x8\nUnknown;X 1"), table);
                Assert.Contains("Operation was cancelled, aborting!", output);
                Assert.False(File.Exists(table));
            }
        }

        [Fact]
        public void NoLanguagePackIsReported()
        {
            using (var session = new Session())
                Assert.Contains("Language pack not found, cannot continue without, aborting!", CocoonMaker(session, "", ""));
        }
    }
}
