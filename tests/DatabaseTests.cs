using System.Collections.Generic;
using Xunit;

namespace WundtsLab.Tests
{
    public class DatabaseTests
    {
        private readonly SerialUpdateProcess sql = new SerialUpdateProcess();

        [Fact]
        public void TablesTakeRowsThatCanBeQueriedUpdatedAndDeleted()
        {
            sql.freeQuery("delete from license");
            sql.insertOn("license", new[] { "SERIAL-1", "FULL", "2030-01-01", "2026-01-01" });
            sql.insertOn("license", new[] { "SERIAL-2", "TRIAL", "2020-01-01", "O'Brien" });
            Assert.Equal(2, sql.selectFrom("license").Count);

            List<List<string>> trial = sql.selectFromWhere("license", "estado", "=", "'TRIAL'", "");
            Assert.Equal(new List<string> { "SERIAL-2", "TRIAL", "2020-01-01", "O'Brien" }, trial[0]);

            sql.update("license", new[] { "estado", "fecha_exp" }, new[] { "BLOCKED", "2021-02-02" }, "serial", "=", "'SERIAL-2'");
            Assert.Equal("BLOCKED", sql.selectFromWhere("license", "serial", "=", "'SERIAL-2'", "")[0][1]);

            sql.delete("license", "serial", "SERIAL-1");
            Assert.Single(sql.selectFrom("license"));
            Assert.False(sql.freeQuery("select * from no_such_table"));
        }

        [Fact]
        public void PasswordsRoundTripThroughEncryptionWithAValidKey()
        {
            string key = "0123456789abcdef0123456789abcdef";
            string cipher = sql.EncryptString(key, "contraseña secreta");
            Assert.NotEqual("contraseña secreta", cipher);
            Assert.Equal("contraseña secreta", sql.DecryptString(key, cipher));
        }
    }
}
