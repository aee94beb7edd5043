/*
 * Locates, refreshes and unpacks standards database files, and reads and writes teacher profile
 * values in the registry. The profile getters open the current user's Teacher Profile key
 * read-only and return null or "N/A" when the key or the value is absent. The setters open the
 * parent key for writing, create the Teacher Profile subkey if needed and write one value; if the
 * parent is missing they do nothing. InitDataBase copies a database into a freshly cleared folder,
 * while ExtractDB unzips one only when its file is missing or empty. The CSV pair converts between
 * a string list and one comma-separated line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;

namespace ResponseUI
{
    class DBHelper
    {
        /// <summary>
        /// Gets the Notebook Database installed path
        /// </summary>
        public static string GetDBInstallPath()
        {
            string path = string.Empty;


            // Returns the "Standards" folder under the install key's SupportPath, e.g. SupportPath
            // "C:\Data" gives "C:\Data\Standards". Without the install key it falls back to the
            // same folder GetDBExtractPath builds; with the key but no string SupportPath it
            // returns an empty string.
            Microsoft.Win32.RegistryKey installInfoKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SMART Technologies\Response\Install Information");
            if (installInfoKey == null)
            {
                return Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SMART Response", "Standards");
            }

            string supportPath = installInfoKey.GetValue("SupportPath") as string;
            if (supportPath != null)
            {
                path = Path.Combine(supportPath, "Standards");
            }       

            return path;
        }

        public static string GetDBExtractPath()
        {
            // Always the "Standards" folder inside the user's Documents (Personal) folder,
            // whatever the registry holds.
            string destPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SMART Response", "Standards");

            return destPath;
        }

        /// <summary>
        /// Gets the teacher profile selected country
        /// </summary>
        public static string GetCountryProfile()
        {
            // A missing key gives null; a value of a non-string registry type also gives null
            // because of the as-string cast, and the same holds for the grade, subject and
            // authority getters below.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook\Teacher Profile");
            if (key == null)
            {               
                return null;
            }
            return key.GetValue("countrycode") as string;
        }

        /// <summary>
        /// Gets the teacher profile selected authority
        /// </summary>
        public static string GetAuthorityProfile()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook\Teacher Profile");
            if (key == null)
            {
                return null;
            }
            return key.GetValue("authorityName") as string;
        }

        /// <summary>
        /// Gets the teacher profile selected grade
        /// </summary>        
        public static string GetGradeProfile()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook\Teacher Profile");
            if (key == null)
            {
                return null;
            }
            return key.GetValue("grade") as string;
        }

        /// <summary>
        /// Gets the teacher profile selected subject
        /// </summary>
        public static string GetSubjectProfile()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook\Teacher Profile");
            if (key == null)
            {
                return null;
            }
            return key.GetValue("subject") as string;
        }

        /// <summary>
        /// Gets the teacher profile selected curriculum
        /// </summary>
        public static string GetCurriculumProfile()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook\Teacher Profile");
            if (key == null)
            {
                return "N/A";
            }
            // Unlike the getters above, a missing key and a missing value both give "N/A", so
            // callers of this and GetExtensionProfile test for "N/A" rather than null.
            return key.GetValue("curriculum", "N/A") as string;
        }

        /// <summary>
        /// Gets the teacher profile selected extension
        /// </summary>
        public static string GetExtensionProfile()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook\Teacher Profile");
            if (key == null)
            {
                return "N/A";
            }
            return key.GetValue("extension", "N/A") as string;
        }

        /// <summary>
        /// Save the teacher profile selected country
        /// </summary>
        public static void SaveCountryProfile(string value)
        {
            // Write access on the parent is what lets CreateSubKey open Teacher Profile if it
            // exists or create it otherwise. If the parent key itself is absent, nothing is
            // written and no error is raised.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook", true);
            if (key == null)
            {
                return;
            }
            key = key.CreateSubKey("Teacher Profile");
            if (key == null)
            {
                return;
            }
            key.SetValue("countrycode", value);       
        }

        /// <summary>
        /// Save the teacher profile selected authority
        /// </summary>
        public static void SaveAuthorityProfile(string value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook", true);
            if (key == null)
            {
                return;
            }  
                      
            key = key.CreateSubKey("Teacher Profile");                       
            if (key == null)
            {    
                return;
            }                  
            // Written under the same name GetAuthorityProfile reads: under Mono, registry value
            // names are case-sensitive.
            key.SetValue("authorityName", value);        
        }

        /// <summary>
        /// Save the teacher profile selected grade
        /// </summary>
        public static void SaveGradeProfile(string value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook", true);
            if (key == null)
            {
                return;
            }

            key = key.CreateSubKey("Teacher Profile");
            if (key == null)
            {
                return;
            }

            key.SetValue("grade", value);
        }

        /// <summary>
        /// Save the teacher profile selected subject
        /// </summary>
        public static void SaveSubjectProfile(string value)
        {
 
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook", true);
            if (key == null)
            {
                
                return;

            }
            key = key.CreateSubKey("Teacher Profile");
            if (key == null)
            {
      
                return;

            }

            key.SetValue("subject", value);
  
        }

        /// <summary>
        /// Save the teacher profile selected curriculum
        /// </summary>
        public static void SaveCurriculumProfile(string value)
        {

            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook", true);
            if (key == null)
            {

                return;

            }
            key = key.CreateSubKey("Teacher Profile");
            if (key == null)
            {

                return;

            }

            key.SetValue("curriculum", value);

        }

        public static void  DeleteCurriculumProfile()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook", true);
            if (key == null)
            {

                return;

            }
            key = key.CreateSubKey("Teacher Profile");
            if (key == null)
            {

                return;

            }

            // The false argument makes this a no-op when no curriculum value exists; afterwards
            // GetCurriculumProfile reports "N/A".
            key.DeleteValue("curriculum", false); 
        }

        /// <summary>
        /// Save the teacher profile selected extension
        /// </summary>
        public static void SaveExtensionProfile(string value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SMART Technologies\Notebook Software\SMART Notebook", true);
            if (key == null)
            {
                return;
            }
            key = key.CreateSubKey("Teacher Profile");
            if (key == null)
            {
                return;
            }

            key.SetValue("extension", value);
        }

        /// <summary>
        /// Create CSV string from tags based on the row list
        /// </summary>
        public static string CreateCSVString(List<string> values)
        {
            // Puts a comma before every field but the first, so an empty list gives "".
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            
            bool first = true;
            foreach (string row in values)
            {
                if(!first)
                {
                    builder.Append(',');    
                }
                first = false;

                // Only fields holding a double quote or a comma are wrapped, with inner quotes
                // doubled, e.g. a, b,c and say "hi" become a,"b,c","say ""hi""". Spaces and line
                // breaks are written as they are.
                if (row.IndexOfAny(new char[] { '"', ',' }) != -1)
                {
                    builder.AppendFormat("\"{0}\"", row.Replace("\"", "\"\""));
                }
                else
                {
                    builder.Append(row);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Parse the CSV string to list
        /// </summary>
        public static void ParseCSVString(List<string> values, string csv)
        {
            // Appends the parsed fields to values without clearing it. An empty string adds
            // nothing, two commas in a row give an empty field, and a trailing comma adds no final
            // empty field because the loop ends once pos reaches the end.
            for (int pos = 0; pos < csv.Length; )
            {
                string row;
                if (csv[pos] == '"')
                {
                    // Skips the opening quote; start marks the first character of the field's
                    // content.
                    pos++;
                    int start = pos;
                    for (; pos < csv.Length; pos++)
                    {
                        if (csv[pos] == '"')
                        {
                            // On a quote, looks one character ahead. A second quote is an escaped
                            // pair and the scan goes on past it; otherwise pos steps back onto the
                            // closing quote so the substring leaves it out. Without a closing
                            // quote the field runs to the end of the string. Trace: "x""y",z reads
                            // x""y here, and the next lines turn it into x"y.
                            pos++;
                            if (pos >= csv.Length || csv[pos] != '"')
                            {
                                pos--;
                                break;
                            }
                        }
                    }
                    row = csv.Substring(start, pos - start);
                    row = row.Replace("\"\"", "\"");
                }
                else
                {
                    int start = pos;
                    for ( ; pos < csv.Length && csv[pos] != ','; pos++);
                    row = csv.Substring(start, pos - start);
                }
                values.Add(row);

                // Drops anything between a closing quote and the next comma, then steps past that
                // comma so the next pass starts on the following field.
                for ( ; pos < csv.Length && csv[pos] != ','; pos++);

                if (pos < csv.Length)
                {
                    pos++;
                }
            }
        }

        /// <summary>
        /// Create the directory recursive
        /// </summary>
        public static void CreateDirectory(string dir)
        {
            // The recursion creates each missing ancestor from the top down before the directory
            // itself; an existing directory ends it without change.
            if (!Directory.Exists(dir))
            {
                DirectoryInfo parentDir = Directory.GetParent(dir);
                CreateDirectory(parentDir.FullName);
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Delete All Files in the folder
        /// </summary>
        private static void DeleteAllFiles(string folder)
        {
            // Only files directly in the folder are touched; subfolders and their contents remain.
            string[] files = Directory.GetFiles(folder);                                
            foreach (string file in files)
            { 
                // File.Delete fails on read-only files, so the flag is cleared first. This also
                // happens to customtags.db, which is then kept; the lowercase comparison keeps it
                // under any casing.
                if ((File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(file, FileAttributes.Normal); 
                }
                
                //delete all dbs except customtags.db
                if (!Path.GetFileName(file).ToLower().Equals(@"customtags.db"))
                {
                    File.Delete(file); 
                    
                }
            }
        }

        /// <summary>
        /// Initialize the sqlite database
        /// </summary>
        /// <param name="dbName">complete dbfilename</param>
        /// <param name="sourceDir">sourceDirectory</param>
        /// <param name="destDir">dbDesdirectory</param>
        public static void InitDataBase(string dbName, string sourceDir, string destDir)
        {            
            string dbSrcPath = Path.Combine(sourceDir, dbName);
            // The steps run in this order: create the destination, clear its files except
            // customtags.db, then copy with overwrite. Clearing after the copy would delete the
            // new file. If the source is missing, File.Copy throws after the clearing has already
            // happened.
            string dbFilePath = Path.Combine(destDir, dbName);

            //Create DB directory if the container directory is missing
            CreateDirectory(destDir);

            // Delete all dbs in the directory
            DeleteAllFiles(destDir);

            //copy file
            File.Copy(dbSrcPath, dbFilePath, true);            
            
        }

        /// <summary>
        /// Extract dbName from the zipFilePath containing the zipped dbs
        /// and it to dbDestinationFolderPath
        /// </summary>
        /// <param name="dbName">Database to extract</param>
        /// <param name="zippedDBFolderPath">Zipped base folder</param>
        ///  <param name="dbDestinationFolderPath">The destination folder path to unzip the zip file</param>
        public static string ExtractDB(string dbName, string zippedDBFolderPath, string dbDestinationFolderPath)
        {
            // extract only if missing or empty
            string unzippedDBFullPath = Path.Combine(dbDestinationFolderPath, dbName);
            // A non-empty file skips extraction and its path is returned at once; a zero-length
            // file is deleted first so the extraction replaces it.
            bool extractFile = false;
            if (File.Exists(unzippedDBFullPath))
            {
                FileInfo fileinfo = new FileInfo(unzippedDBFullPath);
                if (fileinfo.Length == 0)
                {
                    File.Delete(unzippedDBFullPath);
                    extractFile = true;
                }
            }
            else
            {
                extractFile = true;
            }
            
            if (extractFile)
            {
                string zipFileFullPath = Path.Combine(zippedDBFolderPath, dbName);
                // The archive is named after the database with its extension replaced, e.g.
                // "maths.db" becomes "maths.zip" in the zipped folder.
                zipFileFullPath = Path.ChangeExtension(zipFileFullPath, ".zip");
                if (File.Exists(zipFileFullPath))
                {
                    using (ZipFile zip = ZipFile.Read(zipFileFullPath))
                    {
                        // ExtractAll writes every entry in the archive into the destination, not
                        // just dbName, and the path returned below is the expected file whether or
                        // not the archive held it.
                        zip.ExtractAll(dbDestinationFolderPath);
                    }
                }
                else
                {
                    // An empty string tells the caller that no archive was found and nothing was
                    // extracted.
                    return ""; 
                }
            }
            return unzippedDBFullPath; 
        }

        /// <summary>
        /// Escape ' as '' and put ' ' surrounding
        /// </summary>
        public static string GetQuotedSQLSafeString(string value)

        {
            // A null value gives the empty SQL literal ''.
            if (value == null)
            {
                return "'" + "'"; 
            }

            //replace ' with ''
            string str = value.Replace("'", "'" + "'");

            // Only single quotes are altered, e.g. O'Brien becomes 'O''Brien'.
            return "'" + str + "'";
        }
    }
}
