using UnityEngine;

namespace CoreEngine.SaveManager
{
    /// <summary>
    /// Saves the tree of preservable objects under root into PlayerPrefs, one record per object, and
    /// restores it.
    /// </summary>
    public class SampleSaveManager : MonoBehaviour
    {
        private const string RecordKey = "SaveRecord";

        private static int recordCount;

        public PreservableObject root;

        /// <summary>
        /// A new record index on each read.
        /// </summary>
        public static int RecordIndex
        {
            get { return recordCount++; }
        }

        public static void LoadSubject(int id, PreservableObject subject)
        {
            subject.TemplateRead(new SampleCoder.Code(PlayerPrefs.GetString(RecordKey + id)));
        }

        public void OnClickSave()
        {
            recordCount = 0;
            int rootRecord = root.Write((id, code) => PlayerPrefs.SetString(RecordKey + id, code.text));
            PlayerPrefs.SetInt(RecordKey, rootRecord);
        }

        public void OnClickLoad()
        {
            LoadSubject(PlayerPrefs.GetInt(RecordKey), root);
        }
    }
}
