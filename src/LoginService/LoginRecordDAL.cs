/*
 * Keeps the sign-in history as rows of a LoginRecord table in a SQLite file, one row per account
 * identity. Every call opens its own connection from the stored connection string and disposes it
 * before returning, so calls share no open connection. CreateTable has to run before GetListArray
 * or Delete on a new file, and it can be repeated without harm. Reads map each row to an
 * AccountInfoModel by column position, and writes go through Execute, which binds a single
 * $userIdentity parameter.
 */
using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;

namespace Solredex.CC.LoginService
{
    /// <summary>
    /// 登录记录数据访问, over a SQLite file
    /// </summary>
    public class LoginRecordDAL
    {
        /// <summary>
        /// Built once in the constructor and used by every method to open a fresh connection.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// 数据库文件; nothing is read or written until a method is called.
        /// </summary>
        public LoginRecordDAL(string file)
        {
            // The builder escapes the path as a connection-string value; the default open mode of
            // Microsoft.Data.Sqlite creates the file on first open, but not its folders.
            this.connectionString = new SqliteConnectionStringBuilder() { DataSource = file }.ToString();
        }

        #region 数据操作
        /// <summary>
        /// 创建数据库文件和表
        /// </summary>
        public void CreateTable()
        {
            // IF NOT EXISTS leaves an existing table and its rows untouched. Isrp and ActiveState
            // are NOT NULL with default 0, so the GetInt32 reads on columns 3 and 4 never meet a
            // null.
            this.Execute("CREATE TABLE IF NOT EXISTS LoginRecord (UserIdentity TEXT PRIMARY KEY, RealName TEXT, Password BLOB, Isrp INTEGER NOT NULL DEFAULT 0, ActiveState INTEGER NOT NULL DEFAULT 0, AvatorImage BLOB, LogoImage BLOB, CardImage BLOB)", null);
        }

        /// <summary>
        /// 获取登录记录列表, strWhere being the where-clause where it isn't empty.
        /// </summary>
        public List<AccountInfoModel> GetListArray(string strWhere)
        {
            List<AccountInfoModel> list = new List<AccountInfoModel>();
            // The column order here sets the indexes 0 to 7 read below, so the two must change
            // together.
            string sql = "SELECT UserIdentity, RealName, Password, Isrp, ActiveState, AvatorImage, LogoImage, CardImage FROM LoginRecord";
            if (!string.IsNullOrEmpty(strWhere))
            {
                // The clause is appended as it stands; null or empty returns every row, in no set
                // order.
                sql += " WHERE " + strWhere;
            }
            using (SqliteConnection connection = new SqliteConnection(this.connectionString))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(sql, connection);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // `as` turns DBNull into null for the text and image columns, but a NULL
                        // password becomes a zero-length array, so Password is never null.
                        list.Add(new AccountInfoModel()
                        {
                            UserIdentity = reader[0] as string,
                            RealName = reader[1] as string,
                            Password = reader[2] as byte[] ?? new byte[0],
                            IsRememberPassword = reader.GetInt32(3),
                            ActiveState = reader.GetInt32(4),
                            AvatorImage = reader[5] as byte[],
                            LogoImage = reader[6] as byte[],
                            CardImage = reader[7] as byte[]
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 删除登录记录
        /// </summary>
        public void Delete(string userIdentity)
        {
            // An identity with no row deletes nothing and does not throw.
            this.Execute("DELETE FROM LoginRecord WHERE UserIdentity = $userIdentity", userIdentity);
        }

        private void Execute(string sql, string userIdentity)
        {
            using (SqliteConnection connection = new SqliteConnection(this.connectionString))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(sql, connection);
                // Null is bound as DBNull so the parameter always has a value; CreateTable passes
                // null and its SQL never uses the parameter.
                command.Parameters.AddWithValue("$userIdentity", (object)userIdentity ?? System.DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
        #endregion
    }
}
