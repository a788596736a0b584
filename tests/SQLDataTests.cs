using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// The CN to SMTP map stored in SQLite.
    /// </summary>
    public class SQLDataTests
    {
        [Fact]
        public void InitCreatesTheTableAndEditInsertsThenUpdates()
        {
            var sql = TestEnvironment.FreshSqlData();
            Assert.Contains("smtpcnaddess", sql.GetDataTable("SELECT name FROM sqlite_master WHERE type = 'table'").Rows
                .Cast<System.Data.DataRow>().Select(r => r[0].ToString()));

            sql.EditCNSMTP(new NSSMTPCN { cn_address = "CN=Ann Lee/O=Acme", smtp_address = "ann@acme.test" });
            sql.EditCNSMTP(new NSSMTPCN { cn_address = "CN=Ann Lee/O=Acme", smtp_address = "ann.lee@acme.test" });
            sql.EditCNSMTP(new NSSMTPCN { cn_address = "CN=Bob/O=Acme", smtp_address = null });

            var rows = sql.GetSMTPCNList();
            Assert.Equal(2, rows.Count);
            Assert.Equal("ann.lee@acme.test", rows.Single(r => r.cn_address == "CN=Ann Lee/O=Acme").smtp_address);
            Assert.Equal("", rows.Single(r => r.cn_address == "CN=Bob/O=Acme").smtp_address);
        }

        [Fact]
        public void WithoutAConnectionTheListIsEmpty()
        {
            var sql = new SQLData();
            sql.EditCNSMTP(new NSSMTPCN { cn_address = "x" });
            Assert.Empty(sql.GetSMTPCNList());
            Assert.Null(sql.GetDataTable("select 1"));
        }
    }
}
