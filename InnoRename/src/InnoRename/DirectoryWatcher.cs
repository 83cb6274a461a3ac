/*
 * Polls a directory every 2000 ms on a timer and diffs the result of
 * Global.GlobalApp.SearchAllFiles against a snapshot taken at construction. Paths not in the
 * snapshot are queued once in NewFileList, and paths that vanished are dropped from the snapshot.
 * Within this class, a new path joins the snapshot only through UpdateNewFileRenamed. The Elapsed
 * handler runs on a thread-pool thread, so readers of either list should lock it, taking
 * CurrentFileList before NewFileList as the handler does.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Collections;

namespace InnoRename
{
	class DirectoryWatcher
	{
		public ArrayList CurrentFileList;
		public ArrayList NewFileList;
		private System.Timers.Timer RefreshTimer;
		string DirectoryPathToWatch;
		bool Paused;

		public DirectoryWatcher(String DirectoryPath)
		{
			CurrentFileList = new ArrayList();
			NewFileList = new ArrayList();

			DirectoryPathToWatch = DirectoryPath;

			Global.GlobalApp.SearchAllFiles(DirectoryPathToWatch, ref CurrentFileList, true);

			RefreshTimer = new System.Timers.Timer();
			RefreshTimer.Interval = 2000;
			RefreshTimer.Elapsed += new ElapsedEventHandler(FileSystemWatcherRefresh);
			RefreshTimer.Enabled = true;
		}

		private void FileSystemWatcherRefresh(object sender, ElapsedEventArgs e)
		{
			ArrayList Result = new ArrayList();
			ArrayList RemovedResult = new ArrayList();

			// Stopping the timer during the scan keeps Elapsed calls from overlapping. Paused is
			// checked at the end, so a pause requested mid-scan still holds.
			RefreshTimer.Enabled = false;

			lock (CurrentFileList)
			{
				Global.GlobalApp.SearchAllFiles(DirectoryPathToWatch, ref Result, true);

				foreach (String FileName in Result)
				{
					if (CurrentFileList.IndexOf(FileName) < 0)
					{
						lock (NewFileList)
						{
							if (NewFileList.IndexOf(FileName) < 0)
							{
								NewFileList.Add(FileName);
							}
						}
					}
				}

				// see of any deleted files
				foreach (String FileName in CurrentFileList)
				{
					if (Result.IndexOf(FileName) < 0)
					{
						RemovedResult.Add(FileName);
					}
				}

				if (RemovedResult.Count > 0)
				{
					// remove deleted files, they should be renamed or deleted by user
					foreach (String Filename in RemovedResult)
					{
						CurrentFileList.Remove(Filename);
					}
				}
			}

			RefreshTimer.Enabled = !Paused;
		}

		public void DirectoryWatcherPause()
		{
			Paused = true;
			RefreshTimer.Enabled = false;
		}

		public void DirectoryWatcherResume()
		{
			Paused = false;
			RefreshTimer.Enabled = true;
		}

		public void UpdateNewFileRenamed(string File)
		{
			lock (CurrentFileList)
			{
				CurrentFileList.Add(File);
			}
		}
	}
}
