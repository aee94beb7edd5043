/*
 * Holds a teacher's chosen grades and subjects as two string lists. It also keeps two selection
 * flags and a file name, which callers set directly. Grades and subjects are added one at a time,
 * cleared in bulk and tested for membership, and grades can be read back as one comma-joined
 * string. The add and clear methods never touch the flags, so callers keep the flags in step with
 * the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ResponseUI
{
    public class Curriculum
    {
        string m_filename;
        private List<string> m_gradeIntSet;
        private List<string> m_subjectSet;
        private bool m_gradeSelected;
        private bool m_subjectSelected;

        public Curriculum()
        {
            m_filename = "";
            m_gradeIntSet = new List<string>();
            m_subjectSet = new List<string>();
        }

        public string FileName
        {
            get { return m_filename; }
            set { m_filename = value; }
        }

        public bool GradeSelected
        {
            get { return m_gradeSelected; }
            set { m_gradeSelected = value; }
        }

        public bool SubjectSelected
        {
            get { return m_subjectSelected; }
            set { m_subjectSelected = value; }
        }

        /// <summary>
        /// Joins the grades in the order they were added, e.g. "3" then "4" gives "3,4"; an empty
        /// list gives "", and values are not quoted.
        /// </summary>
        public string GradeIntSet
        {
            get
            {
                string grades = string.Empty;
                foreach (string str in m_gradeIntSet)
                {
                    grades = grades + str + ",";
                }

                if (grades.Length > 1)
                {
                    grades = grades.Substring(0, grades.Length - 1);
                }

                return grades;
            }
        }

        public void ClearGradeIntSet()
        {
             m_gradeIntSet.Clear(); 
        }

        public void AddGradeInt(string gradeInt)
        {
             m_gradeIntSet.Add(gradeInt); 
        }
        

        public void ClearSubjectSet()
        {
            m_subjectSet.Clear(); 
        }

        public void AddSubject(string subject)
        {
            m_subjectSet.Add(subject); 
        }

        /// <summary>
        /// Matching uses the list's default string equality, so it is exact and case-sensitive;
        /// adding the same subject twice makes no difference here.
        /// </summary>
        public bool ContainSubject(string subject)
        {
            return m_subjectSet.Contains(subject);
        }

        public bool ContainGrade(string grade)
        {
            return m_gradeIntSet.Contains(grade);
        }

    }
}
