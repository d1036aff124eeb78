using System.Data.SQLite;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ChameleonTests
    {
        const string Beam = "BEAM", Plate = "PLATE", Beam1 = "AS-NZS Universal Beam#@§@#UB 200x25.4", Beam2 = "AS-NZS SHS - CF C350#@§@#SHS 100x100x5.0";

        // The model's typed lines: beams with handles 5 and 6, a plate with handle 7 (a new drawing's tables hold 1 to 4).
        static readonly string[] Members = { Beam, Beam1, "0,0,0", "6000,0,0", Beam, Beam2, "0,0,0", "0,0,3000", Plate, "0,0,0 200,0,0 200,300,0 0,300,0", "12" };

        /// <summary>Draws the members, then runs Chameleon with the selection's typed line.</summary>
        static string Chameleon(Session session, string drawing, string selection) =>
            session.Type(drawing, Members.Concat(new[] { "Chameleon", selection }).ToArray());

        /// <summary>A shop drawings' database as Advance Steel writes it: the members' handles in tObjDimPts' second column.</summary>
        static void Database(Session session, string name, params string[] handles)
        {
            string path = session.File("Model/Databases/" + name);
            using (var connection = new SQLiteConnection("URI=file:" + path))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE tObjDimPts (id INTEGER, handle TEXT)", connection).ExecuteNonQuery();
                for (int i = 0; i < handles.Length; i++)
                {
                    var insert = new SQLiteCommand("INSERT INTO tObjDimPts VALUES (@id, @handle)", connection);
                    insert.Parameters.AddWithValue("@id", i);
                    insert.Parameters.AddWithValue("@handle", handles[i]);
                    insert.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void OpensTheDetailDrawingsThatShowTheSelectedMembers()
        {
            using (var session = new Session())
            {
                string model = session.File("Model.dwg");
                foreach (string name in new[] { "beam1", "beam2", "plate" }) session.File("Model/Details/" + name + ".dwg");
                Database(session, "revision_beam1_3.db", "5");
                Database(session, "revision_beam2_1.db", "6");
                Database(session, "revision_plate_2.db", "7", "5");
                session.File("Model/Databases/dbDescs.db");

                string output = Chameleon(session, model, "5 7");
                Assert.Equal(new[] { "beam1.dwg", "plate.dwg" }, Session.Opened(output));
                Assert.Contains("Searching Documentation for Straight Beam & SP No: UB 200x25.4 & ", output);
                Assert.Contains("Searching Documentation for Plate with SP No: ", output);
                Assert.Contains("Finished Chameleon looking for associated drawings.", output);
            }
        }

        [Fact]
        public void AnUnsavedDrawingOrAModelWithoutDatabasesIsNotSearched()
        {
            using (var session = new Session())
            {
                string output = Chameleon(session, null, "5");
                Assert.Contains("Could not resolve the Documents' Path, please save the drawing first and run the shop drawings second.", output);

                session.File("Model/Details/beam1.dwg");
                output = Chameleon(session, session.File("Model.dwg"), "5");
                Assert.Contains("Could not resolve the Databases' Path, please run or re-run the Details again.", output);
                Assert.DoesNotContain("Searching Documentation", output);
                Assert.Empty(Session.Opened(output));
            }
        }

        [Fact]
        public void AMissingDetailDrawingIsReported()
        {
            using (var session = new Session())
            {
                Database(session, "revision_gone_1.db", "6");
                string output = Chameleon(session, session.File("Model.dwg"), "6");
                Assert.Matches(@"Could not open file containing the member: .*Details[/\\]gone\.dwg", output);
                Assert.Empty(Session.Opened(output));
            }
        }

        [Fact]
        public void NothingSelectedOpensNothing()
        {
            using (var session = new Session())
            {
                session.File("Model/Details/beam1.dwg");
                Database(session, "revision_beam1_1.db", "5");
                string output = Chameleon(session, session.File("Model.dwg"), "");
                Assert.Empty(Session.Opened(output));
                Assert.Contains("Finished Chameleon looking for associated drawings.", output);
            }
        }
    }
}
