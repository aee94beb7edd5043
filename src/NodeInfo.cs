/*
 * Holds one record's id, GUID and classification fields (category, curriculum, grade, subject,
 * year, number), built either from explicit arguments or from a DataRow. Only GUID and ResourceID
 * can change after construction. ResourceID is set by neither constructor, so it starts null. Each
 * instance owns a TreeNode list that callers fill themselves, so several tree nodes can be reached
 * from one record.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace ResponseUI
{
    public class NodeInfo
    {
        private long m_id;
        private string m_GUID;
        private string m_parentguid;
        private string m_category;
        private string m_curriculum;
        private string m_grade;
        private string m_subject;
        private string m_resourceID;
        private string m_year;
        private string m_number;

        private System.Collections.Generic.List<TreeNode> m_sameGUIDNodeList;

        public NodeInfo(long id, string guid, string parentguid, string category, string curriculum,
            string grade, string subject, string year, string number)
        {
            m_id = id;
            m_GUID = guid;
            m_parentguid = parentguid;
            m_category = category;
            m_curriculum = curriculum;
            m_grade = grade;
            m_subject = subject;
            m_year = year;
            m_number = number;
            m_sameGUIDNodeList = new List<TreeNode>();
        }

        /// <summary>
        /// Reads columns by name, and a missing column throws. Field&lt;long&gt; also throws on a
        /// DBNull id because long is not nullable, while DBNull string columns come through as
        /// null.
        /// </summary>
        public NodeInfo(DataRow row)
        {
            m_id = row.Field<long>( "id" );
            m_GUID = row.Field<string>( "guid" );
            m_parentguid = ""; // parent guid is not used at this point
            m_category = row.Field<string>( "category" );
            m_curriculum = row.Field<string>( "curriculum" );
            m_grade = row.Field<string>( "grade" );
            m_subject = row.Field<string>( "subject" );
            m_year = row.Field<string>( "year" );
            m_number = row.Field<string>( "number" );
            m_sameGUIDNodeList = new List<TreeNode>();
        }

        public long ID
        {
            get
            {
                return m_id;
            }
        }

        public string GUID
        {
            get
            {
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        public string ParentGUID
        {
            get
            {
                return m_parentguid;
            }
        }

        public string Category
        {
            get
            {
                return m_category;
            }
        }

        public string Curriculum
        {
            get
            {
                return m_curriculum;
            }
        }

        public string Grade
        {
            get
            {
                return m_grade;
            }
        }

        public string Subject
        {
            get
            {
                return m_subject;
            }
        }

        /// <summary>
        /// Neither constructor fills this, so it stays null until assigned here.
        /// </summary>
        public string ResourceID
        {
            get
            {
                return m_resourceID;
            }
            set
            {
                m_resourceID = value;
            }
        }

        public string Year
        {
            get
            {
                return m_year;
            }
        }

        public string Number
        {
            get
            {
                return m_number;
            }
        }

        /// <summary>
        /// Not a separate field: the numeric id rendered as text, e.g. id 42 gives "42".
        /// </summary>
        public string Position
        {
            get
            {
                return m_id.ToString();
            }
        }

        /// <summary>
        /// Returns the live list created in the constructor, so additions by any caller are seen by
        /// every holder of this NodeInfo.
        /// </summary>
        public System.Collections.Generic.List<TreeNode> SameGUIDNodeList
        {
            get
            {
                return m_sameGUIDNodeList;
            }
        }
    }
}
