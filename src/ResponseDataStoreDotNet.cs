/*
 * Reads the standards databases and keeps the teacher's own tags, all SQLite files in the folder
 * that SetDatabaseDirectory picks: index.db (countries, regions, curricula), one database per
 * curriculum (grades, subjects, standards), extension.db (tag sets), customtags.db, the question's
 * tag database and the recent-tags database. Every call opens its file, does its work and closes
 * it again; a database that is not there is never created by a read.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace ResponseTeacher
{
    public class ResponseDataStoreDotNet
    {
        private const string INDEX_DB = "index.db";
        private const string EXTENSION_DB = "extension.db";
        private const string CUSTOM_TAGS_DB = "customtags.db";
        private const string META_TAGS_DB = "questiontags.db";
        private const string MRU_TAGS_DB = "recenttags.db";

        private const string TAG_COLUMNS = "guid TEXT, category TEXT, curriculum TEXT, grade TEXT, subject TEXT, resourceid TEXT, year TEXT, position TEXT, number TEXT, description TEXT, istag INTEGER";

        private string m_directory = "";

        public void SetDatabaseDirectory(string directory)
        {
            m_directory = directory;
        }

        /// <summary>
        /// Every connection is closed after its call; this lets go of any pooled handle as well, so
        /// the files can be replaced right after.
        /// </summary>
        public void CloseConnection()
        {
            SqliteConnection.ClearAllPools();
        }

        private SqliteConnection Open(string file, bool create)
        {
            string path = Path.Combine(m_directory, file);
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = path;
            builder.FailIfMissing = !create;
            builder.Pooling = false;
            SqliteConnection connection = new SqliteConnection(builder.ToString());
            connection.Open();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }

        private DataTable Query(string file, string sql, params object[] values)
        {
            using (SqliteConnection connection = Open(file, false))
            using (SqliteCommand command = Command(connection, sql, values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                DataTable table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        private object Execute(string file, bool create, IEnumerable<string> statements, params object[] values)
        {
            object result = null;
            using (SqliteConnection connection = Open(file, create))
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                foreach (string sql in statements)
                {
                    using (SqliteCommand command = Command(connection, sql, values))
                    {
                        result = command.ExecuteScalar();
                    }
                }
                transaction.Commit();
            }
            return result;
        }

        public string GetVersion()
        {
            return Query(INDEX_DB, "SELECT version FROM version").Rows[0].Field<string>("version");
        }

        public DataTable GetAllCountries()
        {
            return Query(INDEX_DB, "SELECT id, countrycode, countryname FROM country ORDER BY countryname");
        }

        public DataTable GetCountryId(string countryCode)
        {
            return Query(INDEX_DB, "SELECT id FROM country WHERE countrycode = @p0", countryCode);
        }

        public DataTable GetAuthorityBasedOnCountryID(string countryId)
        {
            return Query(INDEX_DB, "SELECT DISTINCT authorityName FROM curriculum WHERE countryid = @p0 ORDER BY authorityName", countryId);
        }

        public DataTable GetCurriculumBasedOnCountryIDAuthorityName(string countryId, string authorityName)
        {
            return Query(INDEX_DB, "SELECT filename FROM curriculum WHERE countryid = @p0 AND authorityName = @p1 ORDER BY filename", countryId, authorityName);
        }

        public DataTable GetAllGrades(string file)
        {
            return Query(file, "SELECT grade, gradeInteger FROM grade ORDER BY gradeInteger");
        }

        /// <summary>
        /// The subjects that have standards in any of the grades of gradeCsv, e.g. "3,4".
        /// </summary>
        public DataTable GetAllSubjects(string file, string gradeCsv)
        {
            return Query(file, "SELECT DISTINCT subject.id, subject.description FROM subject JOIN standard ON standard.subject = subject.id " +
                "JOIN grade ON grade.gradeInteger BETWEEN standard.lowGradeInteger AND standard.highGradeInteger " +
                "WHERE grade.gradeInteger IN (" + gradeCsv + ") ORDER BY subject.id");
        }

        public DataTable GetAllSubjects(string file)
        {
            if (!File.Exists(Path.Combine(m_directory, file)))
            {
                return null;
            }
            return Query(file, "SELECT id, description FROM subject ORDER BY id");
        }

        /// <summary>
        /// Standards of the subjects in subjectList (e.g. '1','3') whose grade range meets the span
        /// lowGrade..highGrade, by subject, each parent before its children (ids run in tree order).
        /// </summary>
        public DataTable GetStandardsOnSubjects(string file, string highGrade, string lowGrade, string subjectList)
        {
            return Query(file, "SELECT id, GUID, parentGuid, number, description, year, lowGradeInteger, highGradeInteger, subject, children " +
                "FROM standard WHERE subject IN (" + subjectList + ") AND lowGradeInteger <= @p0 AND highGradeInteger >= @p1 " +
                "ORDER BY subject, id", int.Parse(highGrade), int.Parse(lowGrade));
        }

        public DataTable GetAllExtensionCateogries()
        {
            return Query(EXTENSION_DB, "SELECT id, name FROM category ORDER BY id");
        }

        public DataTable GetTagsBasedOnCategoryID(string categoryCsv)
        {
            return Query(EXTENSION_DB, "SELECT id, categoryid, parentID, description, hierarchy FROM tag " +
                "WHERE categoryid IN (" + categoryCsv + ") ORDER BY categoryid, hierarchy");
        }

        public void CreateCustomTagsTable()
        {
            Execute(CUSTOM_TAGS_DB, true, new string[] {
                "CREATE TABLE IF NOT EXISTS customtag (id INTEGER PRIMARY KEY AUTOINCREMENT, description TEXT, hierarchy TEXT, parentID INTEGER)" });
        }

        public DataTable GetAllCustomTags()
        {
            return Query(CUSTOM_TAGS_DB, "SELECT id, parentID, description, hierarchy FROM customtag ORDER BY hierarchy");
        }

        /// <summary>
        /// values is the caller's value list 'text','hierarchy',parentID; returns the new tag's id.
        /// </summary>
        public long InsertCustomTag(string values)
        {
            return (long)Execute(CUSTOM_TAGS_DB, false, new string[] {
                "INSERT INTO customtag (description, hierarchy, parentID) VALUES (" + values + ")",
                "SELECT last_insert_rowid()" });
        }

        /// <summary>
        /// text arrives with its quotes already doubled by the caller.
        /// </summary>
        public void UpdateCustomTag(string id, string text)
        {
            Execute(CUSTOM_TAGS_DB, false, new string[] { "UPDATE customtag SET description = '" + text + "' WHERE id = @p0" }, long.Parse(id));
        }

        public void DeleteCustomTag(string idCsv)
        {
            Execute(CUSTOM_TAGS_DB, false, new string[] { "DELETE FROM customtag WHERE id IN (" + idCsv + ")" });
        }

        public void CreateMetaTagDatabase()
        {
            CreateTagTable(META_TAGS_DB);
        }

        public void SaveMetaDataTags(List<string> rows)
        {
            SaveTags(META_TAGS_DB, rows);
        }

        public DataTable GetAllMetaDataTags()
        {
            return GetAllTags(META_TAGS_DB);
        }

        public string GetMruDbFileName()
        {
            return MRU_TAGS_DB;
        }

        public void CreateMruTagTable()
        {
            CreateTagTable(MRU_TAGS_DB);
        }

        public void SaveMruTags(string file, List<string> rows)
        {
            SaveTags(file, rows);
        }

        public DataTable GetAllMruTags(string file)
        {
            return GetAllTags(file);
        }

        private void CreateTagTable(string file)
        {
            Execute(file, true, new string[] { "CREATE TABLE IF NOT EXISTS tag (id INTEGER PRIMARY KEY, " + TAG_COLUMNS + ")" });
        }

        /// <summary>
        /// Replaces the file's tags with rows, each the caller's value list guid, category,
        /// curriculum, grade, subject, resourceid, year, position, number, description, istag.
        /// </summary>
        private void SaveTags(string file, List<string> rows)
        {
            List<string> statements = new List<string>();
            statements.Add("DELETE FROM tag");
            foreach (string row in rows)
            {
                statements.Add("INSERT INTO tag (guid, category, curriculum, grade, subject, resourceid, year, position, number, description, istag) VALUES (" + row + ")");
            }
            Execute(file, false, statements);
        }

        private DataTable GetAllTags(string file)
        {
            return Query(file, "SELECT id, guid, category, curriculum, grade, subject, year, number, description, istag FROM tag ORDER BY id");
        }
    }
}
