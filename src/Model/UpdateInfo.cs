/*
 * Plain data: an int version, a date, description text and a list of files, each with a name and
 * path; Files starts null.
 */
using System;
using System.Collections.Generic;

namespace SimpleEdi.Model
{
    public class UpdateInfo
    {
        public int Version { get; set; }
        public DateTime Date { get; set; }
        public String Desciption { get; set; }
        public List<FileXInfo> Files { get; set; }
    }

    public class FileXInfo
    {
        public String Name { get; set; }
        public String Path { get; set; }
    }
}
