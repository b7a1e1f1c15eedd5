/*
 * A SQLite database file in the client's app-data folder holds a Notifications table. openDB must
 * run first, because it opens the shared connection that createTables and GetNotifications use.
 * openDB also opens a second, short-lived connection that reads column n of the user row with id 1
 * and prints it. createTables creates the Notifications table if it is absent. GetNotifications
 * selects the rows for one asset, decodes each Message column as a protobuf Notification_Message
 * and writes the row to the console.
 */
using Microsoft.Data.Sqlite;
using ProtoBuf;
using bradavan.rios.fts;
using BradaVan.Global.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;

namespace BradaVan.RIOS.CHWCommon.DB
{
    class ClientAppDb
    {
        private SqliteConnection mConnection = null;
        private string dbFile = BradaVanFolders.AppDataRiosClientFileName("riosclient.db");
        public ClientAppDb()
        {

        }
        public void openDB() {
           
            // Microsoft.Data.Sqlite's default mode creates the database file if it does not exist.
            mConnection = new SqliteConnection(string.Format("Data Source={0}",dbFile));
            mConnection.Open();
            // The probe's connection is disposed when this block ends; later calls use mConnection.
            using (var connection = new SqliteConnection(string.Format("Data Source={0}",dbFile)))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText =
                @"
                        SELECT n
                        FROM user
                        WHERE id = $id
                    ";
                // The id is fixed at 1, so at most one user's name is printed.
                var id = 1;
                command.Parameters.AddWithValue("$id", id);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var name = reader.GetString(0);

                        Console.WriteLine($"Hello, {name}!");
                    }
                }

             }
        }

        public List<Notification_Message> GetNotifications(string user_Id, uint asset_id) {


            // mConnection must already be open before this is called; openDB assigns and
            // opens it, so it stays null until openDB has run.
            var command = mConnection.CreateCommand();
            command.CommandText =
            @"
                        SELECT *
                        FROM Notifications
                        WHERE AssetId = $id
                    ";
            
            // Only the asset id filters the rows, and the uint is bound directly as the $id
            // parameter.
            command.Parameters.AddWithValue("$id", asset_id);
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // SELECT * returns columns in table order, so ordinals 0–4 match Timestamp,
                    // UserId, AssetId, MessageType and Message as declared in createTables.
                    var my_value = reader.GetInt64(0);

                    var UserId = reader.GetString(1);
                    var Asset_id = reader.GetInt32(2);
                    var messageType = reader.GetInt32(3);
                    
                    string Message = reader.GetString(4);
                    // The stored text is turned back into bytes with ASCII encoding before
                    // protobuf decoding.
                    Notification_Message nm = Serializer.Deserialize <Notification_Message>(
                        new MemoryStream(Encoding.ASCII.GetBytes(Message)));
                  
                    Console.WriteLine($"Hello, {UserId}!, \r\n you're asset {Asset_id} received a message of Type {messageType}\r\n" +
                        $"{Message} " );
                }
            }

            return null;
           
        }
        public bool createTables() {

            // Because of IF NOT EXISTS, calling this again on an existing database leaves the
            // table and its rows untouched.
            String tableQuery = " CREATE TABLE if not exists Notifications (" +
                "     Timestamp   INTEGER," +
                "     UserId  \t TEXT," +
                "     AssetId\t INTEGER," +
                "     MessageType INTEGER," +
                "     Message\t TEXT" +
                "    );    ";
            // mConnection must already be open, so openDB has to run before this.
            DbCommand Notification_History_Table = mConnection.CreateCommand();
            Notification_History_Table.CommandText = tableQuery;
            Notification_History_Table.ExecuteNonQuery();

            return false;
        }







    }
}
