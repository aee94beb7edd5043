/*
 * Holds two string lists, Grades and GradeInts, which start empty and not null.
 */
using System.Collections.Generic;

namespace ResponseUI
{
    public class GradeInfo
    {
        public GradeInfo()
        {
            Grades = new List<string>();
            GradeInts = new List<string>();
        }

        public List<string> Grades { get; set; }
        public List<string> GradeInts { get; set; }
    }
}
