// Stands in for the suite's file vault (FileManager): files kept in the settings' FileStore folder, indexed in FILE_INDEX.
using System;
using System.Data;
using System.IO;
using StandIn;

namespace FileManager
{
    public class FileManager
    {
        Shared.Tools oTools;

        public FileManager(ref Shared.Tools roTools) { oTools = roTools; }

        string StorePath(int iFileID, string sOriginalName)
        {
            Directory.CreateDirectory(oTools.FileStore);
            return Path.Combine(oTools.FileStore, iFileID + Path.GetExtension(sOriginalName));
        }

        /// <summary>The stored copy of a file (FILE_INDEX.VAULT_PATH, else FileStore/FILE_ID.ext), or null when the id is not indexed.</summary>
        internal string StoredPath(int iFileID, ref string sOriginalName)
        {
            DataTable oDt = Db.Query(oTools, "SELECT VAULT_PATH,ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_ID=@p0", iFileID);
            if (oDt.Rows.Count == 0) return null;
            sOriginalName = oDt.Rows[0]["ORIGINAL_F_NAME"].ToString();
            string sVault = oDt.Rows[0]["VAULT_PATH"].ToString();
            return sVault != string.Empty ? sVault : StorePath(iFileID, sOriginalName);
        }

        /// <summary>
        /// Stores a copy of the file. With riFileID 0 or less a new id is taken (CONFIG_DOC.NEXT_FILE_ID) and the
        /// FILE_INDEX row is written; with a given id the copy is stored under that id and an existing index row
        /// is brought up to date (the caller that passes its own id writes the index row). bFlag: every caller
        /// passes false; it and eType (FILE_INDEX keeps no type) change nothing here. Returns 1, or -1 with rsErr.
        /// </summary>
        public int Save(ref int riFileID, string sFilePath, ref string rsErr, bool bFlag, Shared.NucleusEnumerators.Document.DocumentType eType)
        {
            try
            {
                if (!File.Exists(sFilePath)) throw new FileNotFoundException("File not found: " + sFilePath);
                bool bNew = riFileID <= 0;
                int iFileID = riFileID;
                if (bNew && oTools.GetNextID("NEXT_FILE_ID", "CONFIG_DOC", ref iFileID, ref rsErr) < 1) return -1;
                string sName = Path.GetFileName(sFilePath);
                string sStore = StorePath(iFileID, sName);
                File.Copy(sFilePath, sStore, true);
                if (bNew)
                    Db.Execute(oTools, "INSERT INTO FILE_INDEX (FILE_ID,ORIGINAL_F_NAME,VAULT_PATH,FILE_SIZE,CREATED_BY,CREATED_ON) VALUES (@p0,@p1,@p2,@p3,@p4,@p5)",
                        iFileID, sName, sStore, new FileInfo(sStore).Length, oTools.LoginName, DateTime.Now);
                else
                    Db.Execute(oTools, "UPDATE FILE_INDEX SET VAULT_PATH=@p1,FILE_SIZE=@p2 WHERE FILE_ID=@p0",
                        iFileID, sStore, new FileInfo(sStore).Length);
                riFileID = iFileID;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Copies the stored file to sDestPath (overwriting it). Returns 1, or -1 with rsErr.</summary>
        public int Copy(int iFileID, string sDestPath, ref string rsErr)
        {
            try
            {
                string sName = string.Empty;
                string sStore = StoredPath(iFileID, ref sName);
                if (sStore == null) throw new Exception("File " + iFileID + " is not in the file store.");
                if (!File.Exists(sStore)) throw new FileNotFoundException("The stored file is missing: " + sStore);
                string sDir = Path.GetDirectoryName(sDestPath);
                if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
                File.Copy(sStore, sDestPath, true);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Replaces the stored content of an existing file with sFilePath. Returns 1, or -1 with rsErr.</summary>
        public int Overwrite(int iFileID, string sFilePath, ref string rsErr)
        {
            try
            {
                string sName = string.Empty;
                string sOld = StoredPath(iFileID, ref sName);
                if (sOld == null) throw new Exception("File " + iFileID + " is not in the file store.");
                if (!File.Exists(sFilePath)) throw new FileNotFoundException("File not found: " + sFilePath);
                string sNewName = Path.GetFileName(sFilePath);
                string sStore = StorePath(iFileID, sNewName);
                File.Copy(sFilePath, sStore, true);
                if (sOld != sStore && File.Exists(sOld)) File.Delete(sOld);
                Db.Execute(oTools, "UPDATE FILE_INDEX SET ORIGINAL_F_NAME=@p1,VAULT_PATH=@p2,FILE_SIZE=@p3 WHERE FILE_ID=@p0",
                    iFileID, sNewName, sStore, new FileInfo(sStore).Length);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Removes the stored file and its FILE_INDEX row. Returns 1, or -1 with rsErr.</summary>
        public int Delete(int iFileID, ref string rsErr)
        {
            try
            {
                string sName = string.Empty;
                string sStore = StoredPath(iFileID, ref sName);
                if (sStore == null) throw new Exception("File " + iFileID + " is not in the file store.");
                Db.Execute(oTools, "DELETE FROM FILE_INDEX WHERE FILE_ID=@p0", iFileID);
                if (File.Exists(sStore)) File.Delete(sStore);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
