using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    /// <summary>
    /// 缓存图片数据访问, over a SQLite file (pcg.dll) that is only read
    /// </summary>
    public class ProjectCacheGifDAL
    {
        private string file;

        public ProjectCacheGifDAL(string file)
        {
            this.file = file;
        }

        /// <summary>
        /// 获取缓存图片列表 in stored order, strWhere being the where-clause where it isn't
        /// empty. A missing file gives an empty list.
        /// </summary>
        public List<ProjectCacheGif> GetListArray(string strWhere)
        {
            List<ProjectCacheGif> list = new List<ProjectCacheGif>();
            if (!File.Exists(this.file))
            {
                return list;
            }
            string sql = "SELECT Binarys FROM ProjectCacheGif";
            if (!string.IsNullOrEmpty(strWhere))
            {
                sql += " WHERE " + strWhere;
            }
            using (SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder() { DataSource = this.file, Mode = SqliteOpenMode.ReadOnly }.ToString()))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(sql + " ORDER BY rowid", connection);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(new ProjectCacheGif() { Binarys = reader[0] as byte[] });
                    }
                }
            }
            return list;
        }
    }
}
