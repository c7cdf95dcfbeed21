/*
 * Collects file paths for a path that may name a file or a directory. A file returns just itself,
 * and a directory is gathered by getDirFiles. A path that does not exist either throws or returns
 * an empty list, depending on IgnorePathExistencyErrors. DirectoriesCount is 0 for a file or a
 * missing path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CPU_Meter_2
{
    public class DirProcessor
    {
        public List<string> GetFiles(string Path, bool IncludeSubdirectories, bool IgnorePathExistencyErrors, bool IgnoreDirectoryListingErrors, out int DirectoriesCount)
        {

            List<string> FilesList = new List<string>();
            int counter = 0;

            if (File.Exists(Path))
            {
                FilesList.Add(Path);
            }
            else if (Directory.Exists(Path))
            {
                FilesList.AddRange(getDirFiles(Path, IgnoreDirectoryListingErrors, IncludeSubdirectories, out counter));
            }
            else
            {
                if (!IgnorePathExistencyErrors)
                {
                    throw new Exception(" Path: '" + Path + "' does not exist.");
                }
            }

            DirectoriesCount = counter;
            return FilesList;
        }

        string[] systemDirs = { "System Volume Information", "$RECYCLE.BIN" };
        /// <summary>
        /// Recursive collector; it goes into subdirectories only when IncludeSubDir is set. The count
        /// includes every directory visited, the root included, so a root with two empty subfolders
        /// gives 3, or 1 without IncludeSubDir.
        /// </summary>
        private List<string> getDirFiles(string dirPath, bool IgnoreDirListingErr, bool IncludeSubDir, out int dircounts)
        {
            List<string> FilesList = new List<string>();
            int counter = 0;
            // The directory is counted before its listing is tried, so a directory whose listing
            // fails with errors ignored still adds 1.
            try
            {
                counter++;
                FilesList.AddRange(Directory.GetFiles(dirPath));
            }
            catch (Exception ex)
            {
                if (!IgnoreDirListingErr)
                {
                    throw ex;
                }
            }
            // Subdirectories are listed in their own try, so a failed file listing with errors
            // ignored does not stop the walk. If this listing fails while errors are ignored, all
            // subdirectories of this directory are skipped.
            try
            {
                foreach (string dir in Directory.GetDirectories(dirPath))
                {
                    int counter2 = 0;
                    // Without IncludeSubDir the subdirectories are still listed, but nothing is
                    // added or counted for them.
                    if (IncludeSubDir)
                    {
                        FilesList.AddRange(getDirFiles(dir, IgnoreDirListingErr, IncludeSubDir, out counter2));
                        counter += counter2;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!IgnoreDirListingErr)
                {
                    throw ex;
                }
            }
            dircounts = counter;
            return FilesList;
        }
    }
}
