/*
 * Prepares the deletion of one location: it builds a delete statement for the so_location row
 * matching the project and snr. It also records which sounding types the row holds, plus a
 * newline-separated list of their labels in Message. ToString returns Snr.
 */
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Cyvovo.Beldalio.NPSoundings.Common;

    public class DeleteSnrPacket
    {
        public string Project;
        public string Snr;
        public string DeleteCommand;
        public List<string> DrillingTypes;
        public string Message = "";

        public DeleteSnrPacket(string Project, string Snr, DataRow wLocationRow, SoundingTypeSelector sts)
        {
            this.Project = Project;
            this.Snr = Snr;
            Message = "";

            DrillingTypes = new List<string>();
            string deleteLocationCommand = "delete from so_location where projekti = '" + EscapeSql(Project) + "' and snr = '" + EscapeSql(Snr) + "'";

            // A short label counts only if the row has that column, its value is not null, its
            // lowercase form has a label, and it is not already listed, so DrillingTypes holds
            // distinct lowercase keys; "PA" and "pa" yield one entry.
            foreach (string dType in sts.ShortLabels.Values)
            {
                if (!wLocationRow.Table.Columns.Contains(dType))
                    continue;

                if (wLocationRow[dType] == DBNull.Value)
                    continue;

                if (!sts.Labels.ContainsKey(dType.ToLower()))
                    continue;

                if (DrillingTypes.Contains(dType.ToLower()))
                    continue;

                DrillingTypes.Add(dType.ToLower());
            }

            foreach (string s in DrillingTypes)
            {
                Message += sts.Labels[s.ToLower()] + "\n";
            }

            // The command deletes only from so_location; the collected types do not enter it.
            this.DeleteCommand = deleteLocationCommand;
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public override string ToString()
        {
 	         return Snr;
        }
    }
}
