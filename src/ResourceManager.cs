/*
 * Exposes a native localization library to managed code. Three extern entry points are bound from
 * one DLL, and static wrappers translate English source text by giving the native call a
 * fixed-size buffer and returning what it writes there. A product name and setup key reach the
 * library through Initialize. Callers pass untranslated English strings, such as the public fields
 * at the end, and get back the text the library returns. A private method runs each known source
 * string through a translation call, and several of its literals must stay equal to those public
 * fields.
 */
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;


namespace ResponseUI
{
	public class ResourceManager
	{
		/// <summary>
		/// Every extern declaration below binds to this one library name, so changing it redirects
		/// all three native calls.
		/// </summary>
		private const string LOCALIZATION_DLL = "Localization-vc100-mt.dll";

		/// <summary>
		/// With CharSet.Auto, strings marshal as UTF-16 on Windows NT-based systems, and the
		/// StringBuilder is passed as a writable buffer whose length is given in size.
		/// </summary>
		[DllImport(LOCALIZATION_DLL, CharSet=CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void GetTranslatedString(string source, StringBuilder dest, int size);

		[DllImport(LOCALIZATION_DLL, CharSet=CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
        public static extern void InitializeForProduct(string productName, string langSetupKey);

		[DllImport(LOCALIZATION_DLL, CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsRightToLeft(string productName);

        public static void Initialize(string product, string setupKey)
        {
            InitializeForProduct(product, setupKey);
        }

        public static string GetTranslatedString(string input)
        {
            // The native call writes into this buffer, and its capacity of 256 is passed as the
            // size limit. The returned string is whatever the library writes within that many
            // characters.
            StringBuilder output = new StringBuilder(256);
            GetTranslatedString(input, output, output.Capacity);
            return output.ToString();
        }

        /// <summary>
        /// The description argument is never passed to the native call, so this overload returns
        /// the same text as the one-argument overload for the same input.
        /// </summary>
        public static string GetTranslatedString(string input, string description)
        {
            StringBuilder output = new StringBuilder(256);
            GetTranslatedString(input, output, output.Capacity);
            return output.ToString();
        }

        public static bool IsRightToLeft()
        {
            // Queries the library with the fixed product string "Notebook", not the product name
            // given to Initialize.
            return IsRightToLeft("Notebook");
        }

		/// <summary>
		/// Each call translates one source string and discards the result. The second argument,
		/// where present, explains context such as what a %d placeholder stands for.
		/// </summary>
		private static void WrapAllStrings()
		{
			ResourceManager.GetTranslatedString("Customize Tag Library");
			ResourceManager.GetTranslatedString("Add tags to your questions so that you can create detailed reports of student and class performance based on those tags.");
			ResourceManager.GetTranslatedString("What education standards do you use?");
			ResourceManager.GetTranslatedString("Country:");
			ResourceManager.GetTranslatedString("Regional education standards:");
			ResourceManager.GetTranslatedString("What do you teach? Select all that apply.");
			ResourceManager.GetTranslatedString("Grade(s):", "This is academic level(year).");
			ResourceManager.GetTranslatedString("Subject(s):");
			ResourceManager.GetTranslatedString("Which tag sets do you want to include in your tag library?");
			ResourceManager.GetTranslatedString("OK");
			ResourceManager.GetTranslatedString("No education standards available.");
			ResourceManager.GetTranslatedString("Other"); // if this is ever changed in text, set it away from constant OTHER
			ResourceManager.GetTranslatedString("Select Region");
			ResourceManager.GetTranslatedString("Select Grade(s)", "This is to select an academic level (year).");
			ResourceManager.GetTranslatedString("Select Subject(s)");
			ResourceManager.GetTranslatedString("Grade %d", "This is the academic level (year). %d is the grade number. For example Grade 1 means the first year in the primary school");
			ResourceManager.GetTranslatedString("Pre-Kindergarten");
			ResourceManager.GetTranslatedString("Kindergarten");
			ResourceManager.GetTranslatedString("Tags");
			ResourceManager.GetTranslatedString("Show tags for:");
			ResourceManager.GetTranslatedString("More options");
			ResourceManager.GetTranslatedString("Select tags for this question:");
			ResourceManager.GetTranslatedString("Tags for this question:");
			ResourceManager.GetTranslatedString("Finish");
			ResourceManager.GetTranslatedString("Cancel");
			ResourceManager.GetTranslatedString("Create Custom Tag");
			ResourceManager.GetTranslatedString("Rename"); // if this is ever changed in text, set it away from constant RENAME_TAG
			ResourceManager.GetTranslatedString("Delete");
			ResourceManager.GetTranslatedString("Custom Tags"); // if this is ever changed in text, set it away from constant CUSTOM_TAGS
			ResourceManager.GetTranslatedString("Other Tags"); // if this is ever changed in text, set it away from constant OTHER_TAGS
			ResourceManager.GetTranslatedString("Recent Tags"); // if this is ever changed in text, set it away from constant RECENT_TAGS
			ResourceManager.GetTranslatedString("New Tag %d");
			ResourceManager.GetTranslatedString("A tag with the name you specified already exists in this category. Choose a new tag name.");
		}

		/// <summary>
		/// These fields hold the English source text, not translations, so callers must still pass
		/// them through GetTranslatedString. GRADE and NEW_TAG keep their %d placeholder in that
		/// source text.
		/// </summary>
		public static string OTHER = "Other"; 
		public static string SELECT_REGION = "Select Region";
		public static string SELECT_GRADES = "Select Grade(s)";
		public static string SELECT_SUBJECTS = "Select Subject(s)";
		public static string GRADE = "Grade %d";
		public static string PRE_KINDERGARTEN = "Pre-Kindergarten";
		public static string KINDERGARTEN = "Kindergarten";
		public static string CUSTOM_TAGS = "Custom Tags";
		public static string OTHER_TAGS = "Other Tags";
		public static string NEW_TAG = "New Tag %d";
		public static string SAME_TAG_WARNING = "A tag with the name you specified already exists in this category. Choose a new tag name.";
		public static string RENAME_TAG = "Rename";
		public static string RECENT_TAGS = "Recent Tags";
	}
}
