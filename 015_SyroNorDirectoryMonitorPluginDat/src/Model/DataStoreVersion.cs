/*
 * Maps a row of the Version table through DataAccess attributes; each new instance is stamped with
 * its assembly's version and the local time of creation.
 */
using DataAccess.Core.Attributes;
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Model
{
    [TableName(TableName = "Version")]
    class DataStoreVersion
    {
        public DataStoreVersion()
        {
            Version = GetType().Assembly.GetName().Version.ToString();
            // Local time, not UTC.
            InstallDate = DateTime.Now;
        }

        [Key(FieldName = "VersionId")]
        public int Id { get; set; }

        [DataField(FieldName = ("Version"), FieldType = FieldType.String, FieldLength = (32))]
        public string Version { get; set; }

        [DataField(FieldName = ("InstallDate"))]
        public DateTime InstallDate { get; set; }
    }
}
