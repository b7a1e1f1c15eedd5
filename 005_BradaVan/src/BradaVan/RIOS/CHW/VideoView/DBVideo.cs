/*
 * Keeps one SQL Server connection for the video catalogue. Connect opens it and creates the
 * database when SQL Server reports it cannot be opened. Update then runs numbered SQL scripts
 * embedded in the assembly and stores the last number applied in the Config table. The other
 * methods read and write rows of the Files table (ID, file name, camera name, start and end dates,
 * comments) through the same shared mConn, so they need an earlier successful Connect. The bool
 * methods return false on success and true on failure, keeping the exception message for
 * GetLastError.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Data;
using System.Windows.Markup;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics;
using System.IO.Compression;


using Vlc.DotNet.Core;
using Vlc.DotNet.Forms;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;

namespace BradaVan.RIOS.CHW.VideoView
{
    public class DBVideo : IDBVideoBase
    {
        /// <summary>
        /// Connect and CreateDatabase each replace this object. Before the first Connect it has no
        /// connection string, so its State is Closed and IsConnected reports false.
        /// </summary>
        private SqlConnection mConn = new SqlConnection();
        private string mLastError = "";
        /// <summary>
        /// Grows only on the failing path of Connect. A later successful Connect does not reset it.
        /// </summary>
        private int mConnectionAttempts = 0;

        public int GetConnectionAttempts()
        {
            return mConnectionAttempts;
        }

        public string GetLastError()
        {
            return mLastError;
        }

        public bool IsConnected()
        {
            return mConn.State == ConnectionState.Open;
        }

        /// <summary>
        /// Returns false once the connection is open and Update has succeeded. If the failure
        /// message contains "Cannot open database", it tries CreateDatabase and then Update; when
        /// both succeed it also returns false. Every other outcome raises the attempt count and
        /// returns true. For example, a missing catalog with working credentials leads to
        /// CreateDatabase, then Update running scripts from 000 upward, then false.
        /// </summary>
        public bool Connect(string dbip, string dbname, string dbuser, string dbpass)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                try
                {
                    // The old connection is closed before the field is overwritten with a
                    // connection to the requested catalog.
                    if (mConn.State == ConnectionState.Open)
                        Disconnect();

                    mConn = new SqlConnection(String.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}", dbip, dbname, dbuser, dbpass));
                    mConn.Open();

                    // A failed schema update is turned into an exception so the catch below
                    // records the message and counts the attempt as failed.
                    if (Update())
                        throw new Exception("Unable to update database. " + mLastError);

                    return false;
                }catch(Exception ex)
                {
                    // This message decides the branch below, but CreateDatabase or Update may
                    // overwrite it with their own.
                    mLastError = ex.Message;

                    if(ex.Message.IndexOf("Cannot open database") >= 0)
                    {
                        // Both helpers return false on success. If CreateDatabase fails, the &&
                        // stops before Update, and GetLastError reports the creation error.
                        if(!CreateDatabase(dbip, dbname, dbuser, dbpass) && !Update())
                        {
                            return false;
                        }
                    }

                    mConnectionAttempts++;
                    return true;
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Closes only an open connection and returns false, including when there was nothing to
        /// close.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                if (mConn.State == ConnectionState.Open)
                    mConn.Close();

                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
        }

        /// <summary>
        /// Reconnects to master, creates the catalog, then switches the same connection into it.
        /// mConn is left open on the new database for the Update call that follows in Connect.
        /// </summary>
        bool CreateDatabase(string dbip, string dbname, string dbuser, string dbpass)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                try
                {
                    if (mConn.State == ConnectionState.Open)
                        Disconnect();

                    mConn = new SqlConnection(String.Format("Data Source={0};Initial Catalog=master;User ID={1};Password={2}", dbip, dbuser, dbpass));
                    mConn.Open();

                    // Brackets the name and doubles any closing bracket so the name stays one
                    // identifier. For example, a]b becomes [a]]b], and null becomes [].
                    string quotedName = "[" + (dbname ?? "").Replace("]", "]]") + "]";

                    // Create the Database
                    SqlCommand cmdCreateDb = new SqlCommand("", mConn);
                    cmdCreateDb.CommandText = "CREATE DATABASE " + quotedName;
                    cmdCreateDb.ExecuteNonQuery();

                    // Switch to the Database
                    cmdCreateDb.CommandText = "USE " + quotedName;
                    // USE changes the current catalog of this open connection, so the following
                    // scripts create their objects in the new database rather than in master.
                    cmdCreateDb.ExecuteNonQuery();

                    return false;
                }
                catch (Exception ex)
                {
                    mLastError = ex.Message;
                    return true;
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Applies every embedded script numbered after the stored version, in order, then stores
        /// the last number applied. Any script failure jumps to the catch, so the stored version is
        /// left unchanged.
        /// </summary>
        bool Update()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // ReadVersion gives -1 when there is no readable version, for example in a fresh
                // database, so numbering starts at 0 and the first name is
                // CHW.VideoView.SQL.000.SQL.
                int version = ReadVersion() + 1;
                string scriptName = String.Format("CHW.VideoView.SQL.{0:D3}.SQL", version);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(scriptName);
                // GetManifestResourceStream returns null when no resource has that name. The first
                // missing number ends the loop, so numbers must be consecutive.
                while (stream != null)
                {
                    RunScript(stream);

                    version++;
                    scriptName = String.Format("CHW.VideoView.SQL.{0:D3}.SQL", version);
                    stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(scriptName);
                }

                // version is one past the last script found. With a stored value of 3 and scripts
                // 004 and 005 present, 5 is written. With no new scripts, the same 3 is written
                // back.
                if (WriteVersion(version - 1))
                    throw new Exception(mLastError);

                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// SqlCommand cannot run the GO batch separator, so the text is split here. Lines are
        /// collected until a line that is only GO (any case, any surrounding spaces), and each
        /// collected batch runs as one command. Each script must therefore end its last batch with
        /// a GO line, because text after the final GO is never executed.
        /// </summary>
        private void RunScript(Stream stream)
        {
            TextReader tr = new StreamReader(stream);
            String sql = "";
            SqlCommand cmd = null;
            try
            {
                String line;
                while ((line = tr.ReadLine()) != null)
                {
                    if (line.Trim().ToUpper() == "GO")
                    {
                        cmd = new SqlCommand(sql, mConn);
                        cmd.ExecuteNonQuery();
                        sql = "";
                    }
                    else
                    {
                        sql += line + System.Environment.NewLine;
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // Adds a prefix so the message Update stores in mLastError shows the failure came
                // from a script batch.
                throw new Exception("RunScript::" + ex.Message);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();

                // Closing the reader also closes the stream it wraps.
                tr.Close();
            }
        }

        private void RunScript(string fileName)
        {
            // The stream overload closes this file stream when it closes its reader.
            Stream stream = new FileStream(fileName, FileMode.Open);
            RunScript(stream);
        }

        /// <summary>
        /// Returns the version stored in Config, or -1 on any failure, for example a missing table
        /// or row.
        /// </summary>
        private int ReadVersion()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SqlCommand cmd = new SqlCommand("", mConn);
                cmd.CommandText = "SELECT Value FROM Config WHERE Section='DB' and [Key]='Version'";
                // The value is stored as text. A missing row makes ExecuteScalar return null,
                // Parse then throws, and the catch yields -1.
                return Int32.Parse((String)cmd.ExecuteScalar());
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Only updates an existing version row. If no row matches, nothing is written and false is
        /// still returned.
        /// </summary>
        private bool WriteVersion(int version)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SqlCommand cmd = new SqlCommand("", mConn);
                cmd.CommandText = "Update Config set Value = " + version.ToString() + " WHERE Section='DB' and [Key]='Version'";
                cmd.ExecuteNonQuery();
                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Inserts a row with a new GUID as its ID. If the connection is not open it returns false
        /// without inserting, the same value as success.
        /// </summary>
        public bool CreateRecording(String fileName, String cameraName, DateTime startDate)
        {
            if (!IsConnected()) return false;

            SqlCommand cmd = null;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                cmd = new SqlCommand("", mConn);
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("ID", Guid.NewGuid());
                cmd.Parameters.AddWithValue("Filename", fileName);
                // An empty name is stored as NULL, which keeps the row out of GetCameraNames.
                if (cameraName != "")
                    cmd.Parameters.AddWithValue("CameraName", cameraName);
                else
                    cmd.Parameters.AddWithValue("CameraName", DBNull.Value);
                cmd.Parameters.AddWithValue("StartDate", startDate);
                cmd.CommandText = "Insert into Files (ID, Filename, CameraName, StartDate) values (@ID, @Filename, @CameraName, @StartDate)";
                cmd.ExecuteNonQuery();
                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Sets the end date on every row with this exact file name. If no row matches, or the
        /// connection is not open, it still returns false.
        /// </summary>
        public bool EndRecording(String fileName, DateTime endDate)
        {
            if (!IsConnected()) return false;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SqlCommand cmd = new SqlCommand("", mConn);
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("Filename", fileName);
                cmd.Parameters.AddWithValue("EndDate", endDate);
                cmd.CommandText = "Update Files set EndDate=@EndDate where Filename=@Filename";
                cmd.ExecuteNonQuery();
                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Does not check the connection. An unknown ID affects no rows and is not treated as an
        /// error.
        /// </summary>
        public bool DeleteRecording(Guid id)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SqlCommand cmd = new SqlCommand("", mConn);
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("ID", id);
                cmd.CommandText = "Delete Files where ID=@ID";
                cmd.ExecuteNonQuery();
                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces the comment of the row with this ID. An unknown ID changes nothing and still
        /// returns false.
        /// </summary>
        public bool UpdateComment(Guid id, String comments)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SqlCommand cmd = new SqlCommand("", mConn);
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("ID", id);
                cmd.Parameters.AddWithValue("Comments", comments);
                cmd.CommandText = "Update Files set Comments=@Comments where ID=@ID";
                cmd.ExecuteNonQuery();
                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// The list is created before the query, so callers always get a non-null list, which may
        /// be partly filled if reading fails. Rows with a NULL camera name are excluded by the
        /// query.
        /// </summary>
        public bool GetCameraNames(out List<String> list)
        {
            SqlDataReader reader = null;
            list = new List<string>();
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SqlCommand cmd = new SqlCommand("", mConn);
                cmd.Parameters.Clear();
                cmd.CommandText = "Select distinct cameraname from Files where cameraname is not null";
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    list.Add((String)reader["cameraname"]);
                }
                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Deletes the Files rows whose file no longer exists under videoFolder. Files on disk are
        /// never touched.
        /// </summary>
        public bool PurgeRecordings(String videoFolder)
        {
            SqlDataReader reader = null;
            List<String> recsToDelete = new List<String>();
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Capture deletions in a list.
                SqlCommand cmd = new SqlCommand("", mConn);
                cmd.Parameters.Clear();
                cmd.CommandText = "Select * from Files where 1=1 ";
                reader = cmd.ExecuteReader();

                String result;
                while (reader.Read())
                {
                    result = String.Format("{0}|{1}", reader["ID"], reader["filename"]);
                    recsToDelete.Add(result);
                }
                // SqlClient allows only one open data reader per connection, so all IDs and names
                // are collected and the reader is closed before any delete runs on mConn.
                reader.Close();
                reader = null;

                for (int i = 0; i < recsToDelete.Count; i++)
                {
                    result = recsToDelete[i];

                    string[] data = result.Split('|');
                    // Joins the folder and the stored name with a backslash. For example, D:\vids
                    // and abc.mp4 give D:\vids\abc.mp4.
                    if (!File.Exists(videoFolder + "\\" + data[1]))
                    {
                        // The result of DeleteRecording is ignored. A failed delete only updates
                        // mLastError, the loop continues, and the method still returns false.
                        DeleteRecording(new Guid(data[0]));
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public bool SearchRecordings(String cameraName, DateTime? startDate, DateTime? endDate, String comments, out List<String> list)
        {
            SqlCommand cmd = null;
            SqlDataReader reader = null;
            list = new List<string>();
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                cmd = new SqlCommand("", mConn);
                cmd.Parameters.Clear();
                // The always-true 1=1 lets each optional filter below be appended as AND ...
                // without tracking whether it is the first condition.
                cmd.CommandText = "Select * from Files where 1=1 ";

                // <Any> is the value that turns off the camera filter.
                if (cameraName != "<Any>")
                {
                    cmd.CommandText += "AND cameraName=@cameraName ";
                    cmd.Parameters.AddWithValue("cameraName", cameraName);
                }

                if (startDate.HasValue)
                {
                    cmd.CommandText += "AND startDate>=@startDate ";
                    cmd.Parameters.AddWithValue("startDate", startDate);
                }

                if (endDate.HasValue)
                {
                    // This compares the recording's end date, and SQL treats comparisons with NULL
                    // as not true, so rows without an end date never match when an end date is
                    // given.
                    cmd.CommandText += "AND endDate<=@endDate ";
                    cmd.Parameters.AddWithValue("endDate", endDate);
                }

                if (comments != "")
                {
                    cmd.CommandText += "AND comments like @comments ";
                    // Wrapping the text in % matches it anywhere in the comment. Any % or _ the
                    // caller types also acts as a wildcard.
                    cmd.Parameters.AddWithValue("comments", "%" + comments + "%");
                }
                cmd.CommandText += "order by startDate desc";
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Builds one line per row as
                    // id|cameraName|startDate|endDate|filename|comments, newest start first. NULL
                    // columns format as empty text, for example a recording still in progress ends
                    // with ||name.mp4|.
                    String result = String.Format("{0}|{1}|{2}|{3}|{4}|{5}", reader["id"], reader["cameraName"], reader["startDate"], reader["endDate"], reader["filename"], reader["comments"]);
                    list.Add(result);
                }
                return false;
            }
            catch(Exception ex)
            {
                mLastError = ex.Message;
                return true;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
