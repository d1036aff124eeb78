using System;
using Xunit;

namespace Tests
{
    public class DragonflyTests
    {
        [Fact]
        public void OpensTheDetailDrawingsWrittenWithinTheTimeFlownBack()
        {
            using (var session = new Session())
            {
                string model = session.File("Model.dwg");
                session.File("Model/Details/new1.dwg");
                session.File("Model/Details/new2.dwg");
                session.File("Model/Details/old.dwg", DateTime.Now.AddHours(-2));
                session.File("Model/Details/notes.txt");

                Assert.Equal(new[] { "new1.dwg", "new2.dwg" }, Session.Opened(session.Type(model, "Dragonfly", "00:30")));
                string output = session.Type(model, "DRAGONFLY", "03:00");
                Assert.Equal(new[] { "new1.dwg", "new2.dwg", "old.dwg" }, Session.Opened(output));
                Assert.Contains("Finished Dragonfly looking for associated drawings.", output);
            }
        }

        [Fact]
        public void ATimeThatIsNotHHmmOrACancelledPromptAbortsWithoutOpening()
        {
            using (var session = new Session())
            {
                string model = session.File("Model.dwg");
                session.File("Model/Details/new.dwg");

                string output = session.Type(model, "Dragonfly", "abc");
                Assert.Contains("Operation cancelled, aborting! String was not recognized as a valid TimeSpan.", output);
                Assert.Empty(Session.Opened(output));
                output = session.Type(model, "Dragonfly");
                Assert.Contains("Operation cancelled, aborting!", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void AnUnsavedDrawingHasNoPathToFlyFrom()
        {
            using (var session = new Session())
            {
                string output = session.Type(null, "Dragonfly", "");
                Assert.Contains("Could not resolve the Documents' Path, please save the drawing first", output);
                Assert.DoesNotContain("Opened", output);
            }
        }

        [Fact]
        public void AModelWithoutDetailsFolderIsReported()
        {
            using (var session = new Session())
            {
                string output = session.Type(session.File("Model.dwg"), "Dragonfly", "");
                Assert.Contains("Could not find the Details' Folder. Have the shop drawings been created already?", output);
                Assert.Empty(Session.Opened(output));
            }
        }
    }
}
