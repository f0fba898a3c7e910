/*
 * Each test gets its own SQLite file in a new GUID-named temp folder, because xUnit builds a fresh
 * instance per test; so Delete in one test never affects the other. The constructor makes the
 * table through the DAL but inserts its two rows with raw SQL, so the tests rest only on the table
 * layout. One row fills every field, and the other leaves the password and images NULL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using Solredex.CC.LoginService;
using Solredex.CC.MainModel;
using Xunit;

namespace Solredex.CC.Tests
{
    /// <summary>
    /// The sign-in history as LoadLoginRecord and bnt_LoginRecordDel use it.
    /// </summary>
    public class LoginRecordDALTests
    {
        private readonly string file;
        private readonly LoginRecordDAL lrdal;

        public LoginRecordDALTests()
        {
            // The folder has to exist before CreateTable, since SQLite creates the file but not
            // its directories.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Mycc Files", "All");
            this.file = Path.Combine(folder, "UserRecord.db");
            this.lrdal = new LoginRecordDAL(this.file);
            Directory.CreateDirectory(folder);
            this.lrdal.CreateTable();
            this.Insert("alice01", "Alice", new byte[] { 65, 66 }, 1, 2, new byte[] { 7 });
            this.Insert("bob0002", "Bob", null, 0, 1, null);
        }

        private void Insert(string userIdentity, string realName, byte[] password, int isRememberPassword, int activeState, byte[] image)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + this.file))
            {
                connection.Open();
                // $m appears three times, so one value fills the avatar, logo and card columns
                // alike.
                SqliteCommand command = new SqliteCommand("INSERT INTO LoginRecord (UserIdentity, RealName, Password, Isrp, ActiveState, AvatorImage, LogoImage, CardImage) VALUES ($u, $r, $p, $i, $a, $m, $m, $m)", connection);
                command.Parameters.AddWithValue("$u", userIdentity);
                command.Parameters.AddWithValue("$r", realName);
                // A null argument becomes SQL NULL, as for the second row's password and images.
                command.Parameters.AddWithValue("$p", (object)password ?? DBNull.Value);
                command.Parameters.AddWithValue("$i", isRememberPassword);
                command.Parameters.AddWithValue("$a", activeState);
                command.Parameters.AddWithValue("$m", (object)image ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void RecordsComeBackWithTheirFieldsAndAnEmptyMissingPassword()
        {
            List<AccountInfoModel> list = this.lrdal.GetListArray(string.Empty);

            Assert.Equal(2, list.Count);
            AccountInfoModel alice = list.Find(m => m.UserIdentity == "alice01");
            Assert.Equal("Alice", alice.RealName);
            Assert.Equal(new byte[] { 65, 66 }, alice.Password);
            Assert.Equal(1, alice.IsRememberPassword);
            Assert.Equal(2, alice.ActiveState);
            Assert.Equal(new byte[] { 7 }, alice.AvatorImage);
            Assert.Equal(new byte[] { 7 }, alice.LogoImage);
            Assert.Equal(new byte[] { 7 }, alice.CardImage);
            // The NULL password comes back as an empty array, not null.
            Assert.Empty(list.Find(m => m.UserIdentity == "bob0002").Password);
        }

        [Fact]
        public void DeleteRemovesOnlyThatAccount()
        {
            this.lrdal.Delete("alice01");

            // Assert.Single fails unless exactly one row remains.
            AccountInfoModel left = Assert.Single(this.lrdal.GetListArray(string.Empty));
            Assert.Equal("bob0002", left.UserIdentity);
        }
    }
}
