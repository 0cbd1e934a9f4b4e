// Stand-in for Crystal Reports' report engine (CrystalDecisions.CrystalReports.Engine), which no
// registry serves here: only the members that the report forms call. A report holds the data
// table it is given; CrystalReportViewer shows that table.
using System.Collections.Generic;
using System.Data;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportClass : System.ComponentModel.Component
    {
        internal DataTable DataSource;

        /// <param name="tableNames">The database tables the report reads, each at its plain name.</param>
        public ReportClass(params string[] tableNames)
        {
            Database = new Database(tableNames);
        }

        public Database Database { get; }

        public void SetDataSource(DataTable dataTable)
        {
            DataSource = dataTable;
        }

        public void SetDatabaseLogon(string user, string password)
        {
            for (int i = 0; i < Database.Tables.Count; i++)
            {
                Database.Tables[i].LogOnInfo.ConnectionInfo.UserID = user;
                Database.Tables[i].LogOnInfo.ConnectionInfo.Password = password;
            }
        }

        /// <summary>The rows come from SetDataSource alone, so there is nothing to fetch again.</summary>
        public void Refresh()
        {
        }
    }

    public class Database
    {
        internal Database(string[] tableNames)
        {
            Tables = new Tables(tableNames);
        }

        public Tables Tables { get; }
    }

    public class Tables
    {
        private readonly List<Table> tables = new List<Table>();

        internal Tables(string[] tableNames)
        {
            foreach (string name in tableNames)
            {
                tables.Add(new Table { Location = name });
            }
        }

        public int Count => tables.Count;

        public Table this[int index] => tables[index];
    }

    public class Table
    {
        public string Location { get; set; }

        public TableLogOnInfo LogOnInfo { get; private set; } = new TableLogOnInfo();

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            LogOnInfo = logOnInfo;
        }
    }
}
