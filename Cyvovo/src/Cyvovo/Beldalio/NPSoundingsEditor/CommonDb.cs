/*
 * Shared database reads: project and metadata lists fetched through either an OracleLink or a
 * single-transaction link, plus a helper that derives the next laboratory row number from an id.
 * The metadata query takes its table and column names from Config.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;
using Cyvovo.Beldalio.NPSoundings.Common;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class CommonDb
    {
        public CommonDb()
        {
        }

        /// <summary>
        /// The overloads differ only in the link type; both return distinct project ids in a table
        /// named so_project.
        /// </summary>
        public static DataSet GetProjects(ref OracleLinkSingleTransactionObject ols)
        {
            string sql = "select distinct projtunnus from so_project";
            return ols.Select(sql, "so_project");
        }

        public static DataSet GetProjects(ref OracleLink ol)
        {
            string sql = "select distinct projtunnus from so_project";
            return ol.Select(sql, "so_project");
        }

        public static DataSet GetProjects2(ref OracleLink ol)
        {
            // distinct applies to the whole triple, so a project id appears more than once if its
            // rows differ in either system column.
            string sql = "select distinct projtunnus,koordjarj,korkeusjarj from so_project";
            return ol.Select(sql, "so_project");
        }

        public static DataSet GetMetaDatas(ref OracleLinkSingleTransactionObject ols)
        {
            string sql = "select distinct " + Config.Tables_MetaDataTypesColumn + " from " + Config.Tables_MetaDataTypesTable;
            return ols.Select(sql, "metadata");
        }

        public static DataSet GetMetaDatas(ref OracleLink ol)
        {
            string sql = "select distinct " + Config.Tables_MetaDataTypesColumn + " from " + Config.Tables_MetaDataTypesTable;
            return ol.Select(sql, "metadata");
        }

        /// <summary>
        /// Returns the next laboratory row id through a regex.
        /// </summary>
        /// <returns>Seuraava tulostaulukon, tutkimustunnus.</returns>
        public static long GetLaboratoryRowNumberFromId(string id, string snr)
        {
            long lastRunningNumberInLab = 1;
            string tempSnr = snr;
            Regex reg = new Regex("[0-9]");
            // keep only the digits of the id.
            string numberFromLab = Cyvovo.Beldalio.NPSoundings.Common.Common.RemoveEverythingButMatching(id, reg);
            // For example, if the id's digits are "1234" and snr is "123", the prefix is cut to
            // "4" and 5 is returned.
            if (numberFromLab.StartsWith(tempSnr))
            {
                numberFromLab = numberFromLab.Substring(tempSnr.Length, numberFromLab.Length - tempSnr.Length);
            }
            // Checked after stripping but still before parsing, so an empty id gives 1.
            if (id == "")
            {
                return 1;
            }
            // If nothing is left to parse, as when the digits equal snr, or the number is too big
            // for a long, Convert throws and the default 1 is returned.
            try
            {
                lastRunningNumberInLab = Convert.ToInt64(numberFromLab);
                lastRunningNumberInLab++;
            }
            catch { };
            return lastRunningNumberInLab;
        }

    }
}
