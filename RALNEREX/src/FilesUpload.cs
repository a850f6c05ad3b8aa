/*
 * Serializable list of replay entries, each an id, raw bytes and a version number;
 * AddNewReplayTemp appends one entry holding the given array reference and returns it.
 */
using System.Collections.Generic;

[System.Serializable]
public class FilesUpload
{
    [System.Serializable]
    public class FileReplay
    {
        public int id;
        public byte[] data;
        public int ver;
    }

    public List<FileReplay> fileReplays = new List<FileReplay>();

    public FileReplay AddNewReplayTemp(int _id, byte[] _data, int _ver)
    {
        FileReplay thisReplay = new FileReplay
        {
            id = _id,
            data = _data,
            ver = _ver
        };

        fileReplays.Add(thisReplay);

        return thisReplay;
    }
}
