/*
 * Checks how standards databases are extracted and kept. Opening FormCustomize makes the dialog
 * copy index.db into ExtractPath when it is missing or its version differs, keeping customtags.db
 * and removing other stale files. ExtractDB unzips a single curriculum database only when the
 * target is missing or empty. Version reads index.db's version row, first overwriting it when
 * newVersion is given.
 */
using System.IO;
using Mono.Data.Sqlite;
using Xunit;
using static ResponseUI.Tests.Host;

namespace ResponseUI.Tests
{
    // J9: keeping the extracted standards databases
    public class DatabaseTests
    {
        static string Version(string indexDb, string newVersion = null)
        {
            // Opened directly, outside the data store, so the test can read and rewrite the
            // version row itself.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + indexDb))
            {
                connection.Open();
                if (newVersion != null)
                {
                    SqliteCommand update = new SqliteCommand("UPDATE version SET version = @version", connection);
                    update.Parameters.AddWithValue("@version", newVersion);
                    update.ExecuteNonQuery();
                }
                return (string)new SqliteCommand("SELECT version FROM version", connection).ExecuteScalar();
            }
        }

        [Fact]
        public void IndexIsCopiedWhenMissingOrOfAnotherVersionAndCustomTagsAreKept()
        {
            NewTeacher();
            string index = Path.Combine(ExtractPath, "index.db");
            Show(NewQuestion(), On("FormCustomize", form => form.Close()));
            Assert.Equal("1.0", Version(index));

            // An index whose version differs is treated as outdated on the next session.
            Version(index, "0.9");
            File.WriteAllText(Path.Combine(ExtractPath, "customtags.db"), "kept");
            File.WriteAllText(Path.Combine(ExtractPath, "stale.db"), "stale");
            Show(NewQuestion(), On("FormCustomize", form => form.Close()));
            Assert.Equal("1.0", Version(index));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(ExtractPath, "customtags.db")));
            // Only customtags.db survives a recopy; other files in the folder are deleted.
            Assert.False(File.Exists(Path.Combine(ExtractPath, "stale.db")));
        }

        [Fact]
        public void DatabaseIsUnzippedOnlyWhenMissingOrEmpty()
        {
            string zipped = Path.Combine(InstallPath, "Standards");
            string dest = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dest);
            string db = Path.Combine(dest, "Ohio Math.db");

            Assert.Equal(db, DBHelper.ExtractDB("Ohio Math.db", zipped, dest));
            long size = new FileInfo(db).Length;
            Assert.True(size > 0);

            // An empty file counts as missing, so it is unzipped again to its full size.
            File.WriteAllText(db, "");
            Assert.Equal(db, DBHelper.ExtractDB("Ohio Math.db", zipped, dest));
            Assert.Equal(size, new FileInfo(db).Length);

            File.WriteAllText(db, "mine");
            // A non-empty file is left as it is, even when its content differs from the archive.
            Assert.Equal(db, DBHelper.ExtractDB("Ohio Math.db", zipped, dest));
            Assert.Equal("mine", File.ReadAllText(db));

            // A name not found in the archive gives an empty string.
            Assert.Equal("", DBHelper.ExtractDB("Nowhere.db", zipped, dest));
        }
    }
}
