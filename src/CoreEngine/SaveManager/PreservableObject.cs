/*
 * Saves and restores a tree of objects. Each object encodes two sections: its own strings, and one
 * list of child record indices per group of children. Write takes a record index, encodes the
 * object (which writes the children through the same writer), and returns the index so a parent
 * can store it. TemplateRead reverses this by restoring the strings and then passing the per-group
 * index lists to RestoreSubjects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CoreEngine.SaveManager
{
    public abstract class PreservableObject : MonoBehaviour
    {
        protected abstract string[] PreservedStrings();
        protected abstract void RestoreStrings(string[] stored);

        protected abstract List<PreservableObject>[] PreservedSubjects();

        protected abstract void RestoreSubjects(List<int>[] records);

        private SampleCoder.Code TemplateEncode(System.Action<int, SampleCoder.Code> writer)
        {
            string[] preservedStrings = PreservedStrings();
            List<PreservableObject>[] preservedSubjects = PreservedSubjects();
            // A null result from either hook becomes an empty section, so the encoded form always
            // has both parts.
            SampleCoder.Code stringCode = preservedStrings != null ? new SampleCoder.Code(preservedStrings) : SampleCoder.Code.Empty();
            SampleCoder.Code subjectCode = preservedSubjects != null
                ? new SampleCoder.Code(preservedSubjects.Select(list => SampleCoder.Convert.ListIntToString(list
                    .Select(p => p.Write(writer)).ToList())).ToArray())
                : SampleCoder.Code.Empty();
            return new SampleCoder.Code(stringCode, subjectCode);
        }

        public void TemplateRead(SampleCoder.Code code)
        {
            SampleCoder.Code[] codes = code.SplitTypes();
            SampleCoder.Code stringCode = codes[0], subjectCode = codes[1];
            this.RestoreStrings(stringCode.Split());
            string[] subjectStrings = subjectCode.Split();
            IEnumerable<List<int>> lists = subjectStrings.Select(SampleCoder.Convert.StringToListInt);
            this.RestoreSubjects(lists.ToArray());
        }

        public int Write(System.Action<int, SampleCoder.Code> writer)
        {
            int record = SampleSaveManager.RecordIndex;
            // The record index is read before encoding, but the argument is built first, so writer
            // receives every child before it receives their parent.
            writer(record, TemplateEncode(writer));
            return record;
        }
    }
}
