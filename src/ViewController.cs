/*
 * Drives a macOS window where the user adds CSV files or folders to a tree and then splits each
 * checked file into pieces of a chosen number of rows on a BackgroundWorker. AddFiles, and
 * AddFolder through FillDataForTree on a worker, build Node entries under nodeTree and record
 * paths in inputList. SplitCSV gathers the checked leaves into four index-aligned lists, checks
 * the row count, makes a timestamped destination, reads the encoding and starts
 * bkThreadSplittingCsv. The worker writes the pieces and updates shared counters and lists, which
 * UpdateExtractionCount, UpdateProgressBar and UpdateExportStatus read on the main thread through
 * BeginInvokeOnMainThread. A product type read from an encrypted config file sets the window title
 * and, when it is "1", caps each file at 25 records.
 */
using System;
using System.Collections.Generic;
using Foundation;
using AppKit;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using NReco.Csv;

namespace MsgViewer
{
	[Register ("ViewController")]
	public partial class ViewController : NSViewController
	{
		/// <summary>
		/// Full paths of everything added to the tree: files from AddFiles and folder roots from
		/// FillDataForTree. FindFileInInputList checks it to refuse duplicates, and
		/// RemoveItemFromInputList drops an entry when its node is removed.
		/// </summary>
		public List<string> inputList = new List<string>();
		/// <summary>
		/// Paths of the checked files for the current split run, filled by GetSelectedItems. It
		/// stays index-aligned with inputListFinRoot, inputListFinFile and rowCountFin, and the
		/// worker reads all four at the same iFileCount.
		/// </summary>
		public List<string> inputListFin = new List<string>();
		/// <summary>
		/// Relative output folder of each checked file, taken from the node's root. The worker
		/// appends it to strDestPath, so the pieces mirror the source folders.
		/// </summary>
		public List<string> inputListFinRoot = new List<string>();
		/// <summary>
		/// Name of each checked file without ".csv". It becomes the prefix of every piece's file
		/// name.
		/// </summary>
		public List<string> inputListFinFile = new List<string>();
		public List<string> inputListFinRoot2 = new List<string>();
		public List<string> inputListFinRoot3 = new List<string>();
		public List<string> inputListFinRoot4 = new List<string>();
		/// <summary>
		/// Per-file status text shown in the export table: "InProgress", "Aborted" or "Complete".
		/// Like TotRecordCountList and TotExportedCountList, it is cleared at the start of each run
		/// and indexed by iFileCount.
		/// </summary>
		public List<string> ExportedStatusList = new List<string>();
		public List<string> ExportedItemName = new List<string>();
		/// <summary>
		/// Record count of each checked file, counted when the file was added to the tree. It
		/// drives the progress percentage and the test that decides whether another piece is
		/// needed.
		/// </summary>
		public List<int> rowCountFin = new List<int>();
		public List<int> TotRecordCountList = new List<int>();
		public List<int> TotRowCountList = new List<int>();
		/// <summary>
		/// Number of pieces created so far for each file. The worker updates it each time it opens
		/// a new piece.
		/// </summary>
		public List<int> TotExportedCountList = new List<int>();
		public List<int> removeList = new List<int>();
		/// <summary>
		/// Top of the file tree. Its children are the entries added by AddFiles and
		/// FillDataForTree.
		/// </summary>
		protected Node nodeTree;
		TreeDataSource treeDataSourceObj;
		/// <summary>
		/// Set to 1 while AddFolder runs. It is reset to 0 on AddFolder's error and cancel paths
		/// and on FillDataForTree's error paths.
		/// </summary>
		int AddFolderFlag;
		/// <summary>
		/// Set by ViewWillDisappear so that the next ViewWillAppear skips its setup once and keeps
		/// the current state.
		/// </summary>
		bool downFlag;
		/// <summary>
		/// Folders chosen in AddFolder, read by FillDataForTree on the worker thread.
		/// </summary>
		NSUrl [] folderUrls;
		/// <summary>
		/// Counts the PROCESSED nodes seen by DeleteNodes during one RemoveItem call. Zero means
		/// nothing was marked.
		/// </summary>
		int removeFlag;
		/// <summary>
		/// Set to 1 by DeleteNodes when a pass removed a node, which tells RemoveItem to run
		/// another pass.
		/// </summary>
		int deleteFlag;
		string curSelectedRowName;
		/// <summary>
		/// Position in the parallel input lists of the file the worker is on. It advances on every
		/// path through the file loop.
		/// </summary>
		int iFileCount;
		/// <summary>
		/// Number of files the export table should show. While a file is being processed it runs
		/// one ahead of iFileCount.
		/// </summary>
		int iFileCountForDisplay;
		int iExportedFileCount;
		/// <summary>
		/// Progress-bar percent per record: 100 divided by the file's record count. For 400 records
		/// it is 0.25, so 200 records written show 50.
		/// </summary>
		double ProgressValue;
		string strConfigBasePath;
		string CONFIGFILEPATH;
		string CONFIGFILENAMEWITHPATH;
		/// <summary>
		/// Product type from the config file. "2" gives the standard title and anything else the
		/// demo title; "1" also caps each split at 25 records.
		/// </summary>
		string strProductType;
		Tab22TableDataSource Tab22DataSourceObj;
		/// <summary>
		/// Set from the main thread by Tab22StopClick. The worker polls it between fields, between
		/// records and before each file.
		/// </summary>
		bool StopFlag;
		/// <summary>
		/// Records written so far for the current file.
		/// </summary>
		int iCurRecordCountGlobal;
		/// <summary>
		/// Rows per piece, parsed in SplitCSV. The worker is only started once this is at least 1.
		/// </summary>
		int iNoOfRow;
		bool bHeaderFlag;
		string strDestPath;
		/// <summary>
		/// 1 when the repeat-header box (Check1) was on. Each new piece then starts with the first
		/// record, which does not count toward the piece's rows.
		/// </summary>
		int iCheck1;
		int iCheck2;
		/// <summary>
		/// Encoding used both to read each source file and to write every piece. GetEncoding sets
		/// it before the worker starts.
		/// </summary>
		System.Text.Encoding encoding;
		/// <summary>
		/// 1 for the light appearance and 2 for the dark one. Only 2 changes the box colors.
		/// </summary>
		int iBKMode;

		public ViewController (IntPtr handle) : base (handle)
		{
		}

		/// <summary>
		/// Checks the effective appearance, darkens three boxes in dark mode, and attaches the
		/// outline view's data source and delegate for nodeTree. Each step has its own try, so a
		/// failure in one still lets the later ones run.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			downFlag = false;
			iBKMode = 1;

			try
			{
				NSAppearance appearance = this.View.GetEffectiveAppearance();

				// Appearance names are compared as exact strings; any other name leaves iBKMode at
				// 1.
				if (appearance.Name == "NSAppearanceNameDarkAqua")
				{
					iBKMode = 2;
				}

				if (appearance.Name == "NSAppearanceNameAqua")
				{
					iBKMode = 1;
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" "+str + " in VC.AFN0101");
			}

			try
			{
				if (iBKMode == 2)
				{
					Box1.FillColor = NSColor.DarkGray;
					Box2.FillColor = NSColor.SystemGray;
					Box3.FillColor = NSColor.DarkGray;
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.AFN0102");
			}

			try
			{
				// The data source and the delegate share one TreeDataSource object, so both see
				// the same nodeTree.
				treeDataSourceObj = new TreeDataSource(nodeTree);
				TreeOutlineView.DataSource = treeDataSourceObj;
				TreeOutlineView.Delegate = new TreeDelegate(treeDataSourceObj);
				AddFolderFlag = 0;
			}
			catch(Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.AFN01");
			}
		}

		/// <summary>
		/// Creates the empty top node, hides the old stop button and shows the first tab. The split
		/// tab's stop button stays disabled until ShowStopButton runs during a split.
		/// </summary>
		public override void ViewDidLoad()
		{
			try
			{
				nodeTree = new Node("Desktop", "DesktopRoot", "", "", (int)Node.StateType.NOTPROCESSED, (int)Node.FormatType.DIR, 0);
				nodeTree.Parent = null;
				nodeTree.State = (int)Node.StateType.NOTPROCESSED;
				deleteFlag = 0;
				curSelectedRowName = "";
				StopButton.Enabled = false;
				StopButton.Hidden = true;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VDL01");
			}

			try
			{
				TabView.Select(TabView.Item(0));
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VDL03");
			}

			try
			{
				Tab22StopButton.Enabled = false;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VDL04");
			}

			base.ViewDidLoad();
		}

		/// <summary>
		/// Queued by the worker at the start of a run so the stop button is enabled on the main
		/// thread. OnExportComplete disables it again.
		/// </summary>
		public void ShowStopButton()
		{
			try
			{
				Tab22StopButton.Enabled = true;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.SSB01");
			}
		}

		/// <summary>
		/// Shows "records done / total" for the current file, reading TotRecordCountList at
		/// iFileCountForDisplay - 1. The total &gt; 0 check keeps the bar from being set when the
		/// file had no counted records, because ProgressValue is then 100 divided by zero, which
		/// for a double is infinity.
		/// </summary>
		public void UpdateExtractionCount()
		{
			try
			{
				ProgressStatusText.StringValue = iCurRecordCountGlobal.ToString() + " / " + TotRecordCountList[iFileCountForDisplay - 1];

				if (TotRecordCountList[iFileCountForDisplay - 1] > 0)
				{
					UpdateProgressBar();
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.UEC01");
			}
		}

		/// <summary>
		/// Sets the bar to ProgressValue times records done. With ProgressValue 1 and zero records,
		/// as the worker sets at the start of each file, it reads 0.
		/// </summary>
		public void UpdateProgressBar()
		{
			try
			{
				ProgressBar.DoubleValue = ProgressValue * iCurRecordCountGlobal;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in UPB.01");
			}
		}
		/// <summary>
		/// Runs on the BackgroundWorker started by SplitCSV. For each path in inputListFin it makes
		/// the output folder, picks a free name for the first piece, then reads the file record by
		/// record, rebuilds each record as a CSV line and writes it to the current piece, opening a
		/// new piece every iNoOfRow rows. The UI methods it queues with BeginInvokeOnMainThread
		/// read the counters and lists it changes, and OnExportComplete is queued once at the end
		/// whatever happened.
		/// </summary>
		private void bkThreadSplittingCsv(object sender, DoWorkEventArgs eArgs)
		{
			try
			{
				Log.WriteLog("\n\n");
				Log.WriteLog("----------------------------------------------");
				Log.WriteLog("Start Date & Time : " + DateTime.Now.ToString());
				Log.WriteLog("----------------------------------------------");
				Log.WriteLog("\n");
				Log.WriteLog("Processing type: CSV Splitter");
				Log.WriteLog("\n");
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.Thread01");
			}

			try
			{
				// Per-run state is reset here because the same fields carry over from any earlier
				// split.
				iFileCount = 0;
				iFileCountForDisplay = 0;
				TotRecordCountList.Clear();
				TotExportedCountList.Clear();
				ExportedStatusList.Clear();
				iExportedFileCount = 0;
				ProgressValue = 0;
				iExportedFileCount = 0;
				StopFlag = false;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.Thread02");
			}

			// UI work is queued to the main thread because this method runs on the worker.
			BeginInvokeOnMainThread(delegate { ShowStopButton(); });

			try
			{
				foreach (string strCsvFilePath in inputListFin)
				{
					try
					{
						// After a stop, the remaining files are skipped entirely; the file that
						// was running is marked Aborted further down before this check is reached
						// again.
						if (StopFlag) { break; }

						string subDir = string.Empty;
						string strSplitFilePath = string.Empty;

						// Setting 1 with zero records puts the bar at 0 for the new file before
						// its real percentage is known.
						ProgressValue = 1;
						iCurRecordCountGlobal = 0;

						BeginInvokeOnMainThread(delegate { UpdateProgressBar(); });

						string csvFileName = "";
						string fileRoot = "";

						// The four lists are read at the same index. If one is too short, the file
						// is logged and skipped with both counters advanced.
						try
						{
							fileRoot = inputListFinRoot[iFileCount];
							csvFileName = inputListFinFile[iFileCount];
						}
						catch (Exception Ex)
						{
							string str = string.Format("{0} exception caught", Ex);
							Log.WriteErrorLog(" " + str + " in VC.Thread03");
							iFileCount++;
							iFileCountForDisplay++; continue;
						}

						int fileCntr;
						try
						{
							// Pieces go to strDestPath plus the file's relative folder; for
							// example, a root of "r/a" puts them in strDestPath/r/a.
							// CreateDirectory also makes missing parent folders and does nothing
							// if the folder already exists.
							subDir = strDestPath + "/" + fileRoot;

							Directory.CreateDirectory(subDir);
						}
						catch (Exception Ex)
						{
							string str = string.Format("{0} exception caught", Ex);
							Log.WriteErrorLog(" " + str + " in VC.Thread04");
							iFileCount++;
							iFileCountForDisplay++;
							continue;
						}

						try
						{
							// This is incremented before the lists are filled, so
							// UpdateExtractionCount reads index iFileCountForDisplay - 1 as the
							// current file.
							iFileCountForDisplay++;
							// Insert at iFileCount acts as an append, since the lists were cleared
							// at the start of the run and grow by one per file.
							TotRecordCountList.Insert(iFileCount, rowCountFin[iFileCount]);
							TotRowCountList.Insert(iFileCount, rowCountFin[iFileCount]);
							ExportedStatusList.Insert(iFileCount, "InProgress");
							TotExportedCountList.Insert(iFileCount, 0);
							// Example: 400 records give 0.25 percent per record. A count of 0
							// makes this infinity, which UpdateExtractionCount guards against.
							ProgressValue = 100.00 / rowCountFin[iFileCount];
							BeginInvokeOnMainThread(delegate { UpdateExportStatus(); });
						}
						catch (Exception Ex)
						{
							// On this path iFileCountForDisplay was already incremented above, so
							// only iFileCount advances.
							string str = string.Format("{0} exception caught", Ex);
							Log.WriteErrorLog(" " + str + " in VC.Thread05");
							iFileCount++;
							continue;
						}

						// Pieces are numbered from 1 by appending the counter to the file's name
						// without its extension.
						fileCntr = 1;

						// subDir now holds the name prefix, such as folder/report, so the first
						// piece is folder/report1.csv.
						subDir = subDir + "/" + csvFileName;
						strSplitFilePath = subDir + fileCntr + ".csv";

						int iSubCounter = 1;
						// If report1.csv already exists, the first piece becomes report__1.csv,
						// then report__2.csv and so on until a free name is found. Later pieces
						// are named from fileCntr: report2.csv, report3.csv and so on.
						while (File.Exists(strSplitFilePath))
						{
							strSplitFilePath = subDir + "__" + iSubCounter + ".csv";
							iSubCounter++;
						}

						// Set when a piece boundary is crossed, so that the next record creates
						// the new file instead of appending to the old one.
						bool bNewFile = false;

						try
						{
							// The source is read with the chosen encoding, the same one used to
							// write the pieces.
							using (StreamReader sr = new StreamReader(strCsvFilePath, encoding))
							{
								// The reader splits on commas. Each field it returns is quoted
								// again below where needed.
								CsvReader csvReader = new CsvReader(sr, ",");
								string strField;
								int iTempCounter = 0;
								int iRowsInSplitFile = 0;
								string strHeaderString = "";

								// The first piece exists from the start, so the piece count begins
								// at 1.
								iExportedFileCount = 1;
								TotExportedCountList[iFileCount] = iExportedFileCount;

								// Each Read moves to the next record. A failure inside one record
								// is logged by the inner catch, and the loop goes on with the next
								// record.
								while (csvReader.Read())
								{
									try
									{
										string strToWrite = "";

										/* SINGLE RECORD LOGIC START*/
										for (int i = 0; i < csvReader.FieldsCount; i++)
										{
											strField = csvReader[i];

											// A field holding a comma, a quote or a line break is
											// wrapped in quotes, with each quote inside doubled, so
											// the rebuilt line keeps the same fields.
											if (strField.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) != -1)
											{
												strField = '"' + strField.Replace("\"", "\"\"") + '"';
											}

											// The stop and trial checks inside the field loop only
											// end that loop. The matching checks after it end the
											// record loop before the half-built line is written.
											if (StopFlag)
											{
												break;
											}

											// In the trial type iTempCounter counts records
											// already handled, so at most 25 records, header
											// included, reach the pieces.
											if (strProductType == "1")
											{
												if (iTempCounter >= 25)
												{
													break;
												}
											}

											// An empty field adds only its separating comma, which
											// keeps the column count. Example: fields a, empty, c
											// build "a", then "a,", then "a,,c".
											if (strField.Length <= 0 || strField == null)
											{
												if (i == 0)
												{
													strToWrite = "";
												}
												else
												{
													strToWrite = strToWrite + ",";
												}
											}
											else
											{
												// The first field starts the line and later fields
												// follow a comma. Both the quoted and the unquoted
												// branch add the field text unchanged.
												if (i == 0)
												{
													if (strField[0] == '\u0022' && strField[strField.Length - 1] == '\u0022')
													{
														strToWrite = strField;
													}
													else
													{
														strToWrite = strField;
													}
												}
												else
												{
													if (strField[0] == '\u0022' && strField[strField.Length - 1] == '\u0022')
													{
														strToWrite = strToWrite + "," + strField;
													}
													else
													{
														strToWrite = strToWrite + "," + strField;
													}
												}
											}
										}

										// Leaves the record loop before the unfinished line is
										// written.
										if (StopFlag)
										{
											break;
										}
										
										if (strProductType == "1")
										{
											if (iTempCounter >= 25)
											{
												break;
											}
										}

										// The first record is treated as the header: it is saved
										// in strHeaderString and written to the first piece. It
										// counts toward that piece's rows only when the header is
										// not repeated.
										if (iTempCounter == 0)
										{
											// Example without repetition, with 10 records and
											// iNoOfRow 4: the header counts as row 1, so the
											// pieces hold records 1–4, 5–8 and 9–10.
											if (iCheck1 != 1)
											{
												iRowsInSplitFile++;
											}
											strHeaderString = strToWrite;
											// CSV text and the line break appended after it are
											// written with the chosen encoding, so every record
											// ends in CRLF whatever the source used.
											File.WriteAllText(strSplitFilePath, strHeaderString, encoding);
											File.AppendAllText(strSplitFilePath, "\r\n", encoding);
										}
										else
										{
											// bNewFile means this record opens a new piece, so
											// WriteAllText creates or replaces the file instead of
											// appending to it.
											if (bNewFile)
											{
												// With the header repeated, the new piece gets the
												// saved header line and then this record. Only the
												// record counts toward iRowsInSplitFile.
												if (iCheck1 == 1)
												{
													File.WriteAllText(strSplitFilePath, strHeaderString, encoding);
													File.AppendAllText(strSplitFilePath, "\r\n", encoding);
													File.AppendAllText(strSplitFilePath, strToWrite, encoding);
													File.AppendAllText(strSplitFilePath, "\r\n", encoding);
													iRowsInSplitFile++;
												}
												else
												{
													// Without repetition, the record is simply the first
													// line of the new piece.
													File.WriteAllText(strSplitFilePath, strToWrite, encoding);
													File.AppendAllText(strSplitFilePath, "\r\n", encoding);
													iRowsInSplitFile++;
												}

												bNewFile = false;
											}
											else
											{
												// The usual case: the record and a CRLF are appended
												// to the open piece.
												File.AppendAllText(strSplitFilePath, strToWrite, encoding);
												File.AppendAllText(strSplitFilePath, "\r\n", encoding);
												iRowsInSplitFile++;
											}
										}

										// iTempCounter counts the records read so far in this file
										// and feeds both the trial limit and the more-records test
										// below. iCurRecordCountGlobal drives the progress
										// display.
										iTempCounter++;

										iCurRecordCountGlobal++;
										BeginInvokeOnMainThread(delegate { UpdateExtractionCount(); });

										// A new piece starts when iRowsInSplitFile reaches a multiple
										// of iNoOfRow and at least one more record remains. The
										// iTempCounter < rowCountFin check keeps the last piece
										// from being counted when nothing is left to write into
										// it. Example with 10 records (header plus 9), iNoOfRow 4
										// and the header repeated: the first piece holds the
										// header plus 4 rows, the second the header plus 4 rows,
										// and the third the header plus 1 row.
										if (iRowsInSplitFile != 0 && iRowsInSplitFile % iNoOfRow == 0 && iTempCounter < rowCountFin[iFileCount])
										{
											// This only builds the path for the next piece, such
											// as report2.csv. The file itself is created when the
											// next record arrives.
											fileCntr++;
											strSplitFilePath = subDir + fileCntr + ".csv";
											bNewFile = true;
											iExportedFileCount++;
											iRowsInSplitFile = 0;
											TotExportedCountList[iFileCount] = iExportedFileCount;
											BeginInvokeOnMainThread(delegate { UpdateExportStatus(); });

										}
											
									}
									catch (Exception Ex)
									{
										string str = string.Format("{0} exception caught", Ex);
										Log.WriteErrorLog(" " + str + " in VC.Thread6");
									}
								}
                            }
						}
						catch (Exception Ex)
						{
							string str = string.Format("{0} exception caught", Ex);
							Log.WriteErrorLog(" " + str + " in VC.Thread7");
						}

						// These final updates show the last count and piece total even if the
						// record loop ended early.
						BeginInvokeOnMainThread(delegate { UpdateExtractionCount(); });
						BeginInvokeOnMainThread(delegate { UpdateExportStatus(); });

						// Aborted if the stop came during this file. Later files are never
						// started, so they get no status row.
						if (StopFlag)
						{
							ExportedStatusList[iFileCount] = "Aborted";
						}
						else
						{
							ExportedStatusList[iFileCount] = "Complete";
						}

						BeginInvokeOnMainThread(delegate { UpdateExportStatus(); });

						// One log block per file. rowCountFin is the count taken when the file was
						// added, not the number of records written here.
						Log.WriteLog("CSV File : " + strCsvFilePath);
						Log.WriteLog("No of rows in CSV file : " + rowCountFin[iFileCount]);
						Log.WriteLog("Total Splt Files : " + iExportedFileCount);
						Log.WriteLog("Rows Per Splt File : " + iNoOfRow);
						Log.WriteLog("\n");
						Log.WriteLog("----------------------------------------------");
						Log.WriteLog("\n");
					}
					catch (Exception Ex)
					{
						string str = string.Format("{0} exception caught", Ex);
						Log.WriteErrorLog(" " + str + " in VC.Thread8");
					}

					iFileCount++;
				}

				Log.WriteLog("\n");
				Log.WriteLog("Destination Path : " + strDestPath);
				Log.WriteLog("\n");

				// The summary reflects only StopFlag. Files skipped after errors still lead to the
				// "completed" message.
				if (StopFlag)
				{
					Log.WriteLog("Processing aborted.");
				}
				else
				{
					Log.WriteLog("Processing completed successfully");
				}

				Log.WriteLog("----------------------------------------------");
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.Thread9");
			}

			// Queued even when the loop ended with an exception, so the close button comes back
			// and the result alert always appears.
			BeginInvokeOnMainThread(delegate { OnExportComplete(); });
		}

		/// <summary>
		/// If the window's close button reports the On state, the whole process is killed at once.
		/// Otherwise downFlag is set, so the next ViewWillAppear returns before redoing its setup.
		/// </summary>
		override public void ViewWillDisappear()
		{
			try
			{
				// StandardWindowButton must return a button here. If it does not, the catch below
				// logs the error and downFlag is not set.
				if (this.View.Window.StandardWindowButton(NSWindowButton.CloseButton).State == NSCellStateValue.On)
				{
					Process.GetCurrentProcess().Kill();
				}

				downFlag = true;
			}
			catch(Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VWD01");
			}
		}

		/// <summary>
		/// Maps the encoding popup's selected title to an Encoding through a code-page number. The
		/// titles must match the items added in ViewWillAppear word for word. A title with no match
		/// leaves encoding as it was, and ViewWillAppear sets it to Default.
		/// </summary>
		public void GetEncoding()
		{
			if (EncodingPopUp.SelectedItem.Title == "Default")
			{
				encoding = System.Text.Encoding.Default;
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "US-ASCII")
			{
				// GetEncoding throws for a code page the runtime does not provide. This method has
				// no catch, so such an exception passes to the caller.
				encoding = System.Text.Encoding.GetEncoding(20127);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Unicode")
			{
				encoding = System.Text.Encoding.GetEncoding(1200);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Unicode (Big endian)")
			{
				encoding = System.Text.Encoding.GetEncoding(1201);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Unicode (UTF-32 Big endian)")
			{
				encoding = System.Text.Encoding.GetEncoding(12001);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Unicode (UTF-8)")
			{
				encoding = System.Text.Encoding.GetEncoding(65001);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Unicode (UTF-7)")
			{
				encoding = System.Text.Encoding.GetEncoding(65000);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Unicode (UTF-32)")
			{
				encoding = System.Text.Encoding.GetEncoding(12000);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Cyrillic (DOS)")
			{
				encoding = System.Text.Encoding.GetEncoding(866);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Cyrillic (Windows)")
			{
				encoding = System.Text.Encoding.GetEncoding(1251);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Cyrillic (Mac)")
			{
				encoding = System.Text.Encoding.GetEncoding(10007);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Cyrillic Russian)")
			{
				encoding = System.Text.Encoding.GetEncoding(20880);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Cyrillic Serbian-Bulgarian)")
			{
				encoding = System.Text.Encoding.GetEncoding(21025);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Central European (Windows)")
			{
				encoding = System.Text.Encoding.GetEncoding(1250);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Western European (Windows)")
			{
				encoding = System.Text.Encoding.GetEncoding(1252);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (US-Canada)")
			{
				encoding = System.Text.Encoding.GetEncoding(37);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "OEM United States")
			{
				encoding = System.Text.Encoding.GetEncoding(437);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (International)")
			{
				encoding = System.Text.Encoding.GetEncoding(500);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "Japanese (Shift-JIS)")
			{
				encoding = System.Text.Encoding.GetEncoding(932);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (US-Canada-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1140);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Germany-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1141);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Denmark-Norway-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1142);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Finland-Sweden-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1143);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Italy-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1144);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Spain-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1145);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (UK-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1146);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (France-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1147);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (International-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1148);
				return;
			}
			if (EncodingPopUp.SelectedItem.Title == "IBM EBCDIC (Icelandic-Euro)")
			{
				encoding = System.Text.Encoding.GetEncoding(1149);
				return;
			}
		}

		/// <summary>
		/// Runs the setup each time the view appears: reads the product type and sets the title,
		/// creates the log folder on the Desktop, clears the header boxes, sets the Desktop as the
		/// destination, fills the encoding list and makes a fresh export-table source. When
		/// downFlag is set, it only clears the flag and returns, keeping the user's current state.
		/// </summary>
		public override void ViewWillAppear()
		{
			base.ViewWillAppear();

			try
			{
				if (downFlag) { downFlag = false; return; }

				strConfigBasePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				CONFIGFILEPATH = strConfigBasePath + "/" + Constants.PRODUCTNAMEDIR;
				CONFIGFILENAMEWITHPATH = CONFIGFILEPATH + "/" + Constants.CONFIGFILE;

				// A missing config file gives "1", so the title is the demo one and splits are
				// capped at 25 records.
				strProductType = ReadEntryFromConfigFile(Constants.CONFIGFILE, "PType:");

				if (strProductType == "2")
				{
					SetWindowTitle(Constants.STANDARD_PRODUCTNAME);
				}
				else
				{
					SetWindowTitle(Constants.PRODUCTNAMEDEMO);
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VWA01");
			}

			try
			{
				TabView.Select(TabView.Item(0));
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VWA02");
			}


			try
			{
				// This is the same Desktop folder where OnExportComplete and Tab22ShowClick look
				// for SavingLog.txt.
				string sFileLogFilepath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				sFileLogFilepath = sFileLogFilepath + "/TalsaTix/" + Constants.PRODUCTNAMEDIR;

				if (!Directory.Exists(sFileLogFilepath))
				{
					Directory.CreateDirectory(sFileLogFilepath);
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VWA03");
			}

			try
			{
				// Check1 (repeat header) starts off and disabled. It becomes usable only when
				// Check2 is turned on in Check2Click.
				Check2.State = NSCellStateValue.Off;
				Check1.State = NSCellStateValue.Off;
				Check1.Enabled = false;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VWA04");
			}

			try
			{
				// Seting desktop as a destination folder by default
				DestPath.StringValue = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VWA05");
			}

			try
			{
				// Items must stay spelled exactly as GetEncoding compares them. The first item,
				// Default, is selected and matches the encoding set below.
				EncodingPopUp.RemoveAllItems();

				EncodingPopUp.AddItem("Default");
				EncodingPopUp.AddItem("US-ASCII");
				EncodingPopUp.AddItem("Unicode");
				EncodingPopUp.AddItem("Unicode (Big endian)");
				EncodingPopUp.AddItem("Unicode (UTF-32 Big endian)");
				EncodingPopUp.AddItem("Unicode (UTF-8)");
				EncodingPopUp.AddItem("Unicode (UTF-7)");
				EncodingPopUp.AddItem("Unicode (UTF-32)");
				EncodingPopUp.AddItem("Cyrillic (DOS)");
				EncodingPopUp.AddItem("Cyrillic (Windows)");
				EncodingPopUp.AddItem("Cyrillic (Mac)");
				EncodingPopUp.AddItem("IBM EBCDIC (Cyrillic Russian)");
				EncodingPopUp.AddItem("IBM EBCDIC (Cyrillic Serbian-Bulgarian)");
				EncodingPopUp.AddItem("Central European (Windows)");
				EncodingPopUp.AddItem("Western European (Windows)");
				EncodingPopUp.AddItem("IBM EBCDIC (US-Canada)");
				EncodingPopUp.AddItem("OEM United States");
				EncodingPopUp.AddItem("IBM EBCDIC (International)");
				EncodingPopUp.AddItem("Japanese (Shift-JIS)");
				EncodingPopUp.AddItem("IBM EBCDIC (US-Canada-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (Germany-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (Denmark-Norway-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (Finland-Sweden-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (Italy-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (Spain-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (UK-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (France-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (International-Euro)");
				EncodingPopUp.AddItem("IBM EBCDIC (Icelandic-Euro)");

				EncodingPopUp.SelectItem(0);
				encoding = System.Text.Encoding.Default;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.VWA06");
			}

			// UpdateExportStatus fills this source and attaches it to Tab22Table on every update.
			Tab22DataSourceObj = new Tab22TableDataSource();
		}

		/// <summary>
		/// Hidden by SplitCSV while a split runs and shown again by OnExportComplete.
		/// </summary>
		public void HideXButton()
		{
			this.View.Window.StandardWindowButton(NSWindowButton.CloseButton).Hidden = true;
		}

		public void ShowXButton()
		{
			this.View.Window.StandardWindowButton(NSWindowButton.CloseButton).Hidden = false;
		}

		/// <summary>
		/// Queued by the worker after its loop. It restores the close button, disables the stop
		/// button and picks the alert by StopFlag: a caution icon for an aborted run, a success
		/// icon for a finished one. In the trial type a second notice follows the first alert
		/// before any file is opened.
		/// </summary>
		public void OnExportComplete()
		{
			try
			{
				ShowXButton();

				NSAlert alert;

				try
				{
					Tab22StopButton.Enabled = false;
				}
				catch (Exception Ex)
				{
					string str = string.Format("{0} exception caught", Ex);
					Log.WriteErrorLog(" " + str + " in VC.OEC01");
				}

				if (StopFlag)
				{
					alert = new NSAlert()
					{
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						AlertStyle = NSAlertStyle.Informational,
						MessageText = "Conversion Aborted",
						InformativeText = "CSV file processing is aborted. Please check destination folder " + strDestPath,
					};
				}
				else
				{
					alert = new NSAlert()
					{
						Icon = NSImage.ImageNamed(NSImageName.StatusAvailable),
						AlertStyle = NSAlertStyle.Informational,
						MessageText = "Conversion Complete",
						InformativeText = "CSV file processing is completed successfully. Please check destination folder " + strDestPath,
					};

				}

				alert.AddButton("Ok");
				alert.AddButton("Cancel");
                // RunModal blocks until a button is pressed. The result is kept and used for the
                // log decision after the trial notice.
                nint result = alert.RunModal();

				if (strProductType == "1")
				{
					NSAlert alert1 = new NSAlert()
					{
						Icon = NSImage.ImageNamed(NSImageName.StatusAvailable),
						AlertStyle = NSAlertStyle.Informational,
						MessageText = "Trial version",
						InformativeText = "This will split first 25 rows in trial edition. Purchase licensed edition for splitting all data.",
					};

					alert1.RunModal();
				}

				// Only the first button ("Ok") opens the saving log. The
				// destination folder below is opened with either button.
				if (result == (int)NSAlertButtonReturn.First)
				{
					string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
					logFilePath = logFilePath + "/TalsaTix/" + Constants.PRODUCTNAMEDIR + "/SavingLog.txt";

					try
					{
						Process.Start(logFilePath);
					}
					catch (Exception Ex)
					{
						string str = string.Format("{0} exception caught", Ex);
                        Log.WriteErrorLog(" " + str + " in OEC02");
					}
				}

				try
				{
					// A failure to start the destination path is only logged.
					Process.Start(strDestPath);
				}
				catch (Exception Ex)
				{
					string str = string.Format("{0} exception caught", Ex);
					Log.WriteErrorLog(" " + str + " in OEC03");
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
                Log.WriteErrorLog(" " + str + " in OEC04");
			}
		}

		/// <summary>
		/// Follows the same flow as OnExportComplete but with a fixed error message and no StopFlag
		/// check. Ok opens the saving log, and the destination is started with either button.
		/// </summary>
		public void OnExportCompleteInCaseOfError()
		{
			try
			{
				ShowXButton();

				NSAlert alert;

				
				alert = new NSAlert()
				{
					Icon = NSImage.ImageNamed(NSImageName.Caution),
					AlertStyle = NSAlertStyle.Informational,
					MessageText = "Aborted",
					InformativeText = "CSV file processing is not complete due to some error. Please check destination folder " + strDestPath,
				};



				alert.AddButton("Ok");
				alert.AddButton("Cancel");
				nint result = alert.RunModal();

				if (strProductType == "1")
				{
					NSAlert alert1 = new NSAlert()
					{
						Icon = NSImage.ImageNamed(NSImageName.StatusAvailable),
						AlertStyle = NSAlertStyle.Informational,
						MessageText = "Trial version",
						InformativeText = "This will split first 25 rows in trial edition. Purchase licensed edition for splitting all data.",
					};

					alert1.RunModal();
				}

				if (result == (int)NSAlertButtonReturn.First)
				{
					string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
					logFilePath = logFilePath + "/TalsaTix/" + Constants.PRODUCTNAMEDIR + "/SavingLog.txt";

					try
					{
						Process.Start(logFilePath);
					}
					catch (Exception Ex)
					{
						string str = string.Format("{0} exception caught", Ex);
                        Log.WriteErrorLog(" " + str + " in OECICOE01");
					}
				}

				try
				{
					Process.Start(strDestPath);
				}
				catch (Exception Ex)
				{
					string str = string.Format("{0} exception caught", Ex);
					Log.WriteErrorLog(" " + str + " in OECICOE02");
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
                Log.WriteErrorLog(" " + str + " in OECICOE03");
			}
		}

		/// <summary>
		/// Re-reads the product type and resets the window title. Because strProductType also sets
		/// the 25-record cap, later splits follow the new value.
		/// </summary>
		public void PostActivation()
		{
			strProductType = ReadEntryFromConfigFile(Constants.CONFIGFILE, "PType:");

			if (strProductType == "2")
			{
				try
				{
					SetWindowTitle(Constants.STANDARD_PRODUCTNAME);
				}
				catch(Exception Ex)
				{
					string str = string.Format("{0} exception caught", Ex);
					Log.WriteErrorLog(" " + str + " in VC.PA01");
				}
			}
			else
			{
				try
				{
					SetWindowTitle(Constants.PRODUCTNAMEDEMO);
				}
				catch(Exception Ex)
				{
					string str = string.Format("{0} exception caught", Ex);
                    Log.WriteErrorLog(" " + str + " in VC.PA02");
				}

			}
		}

		/// <summary>
		/// A missing window or any other failure is logged and the title stays as it was.
		/// </summary>
		public void SetWindowTitle(string strTitle)
		{
			try
			{
				this.View.Window.Title = strTitle;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.SetWindowTitle func");
			}
		}

		/// <summary>
		/// Reads CONFIGFILEPATH/strFileName line by line, decrypts each line with Security.Decrypt,
		/// and stops at the first line that contains strDataToRead. Example: a decrypted line
		/// "PType:2" with the key "PType:" returns "2". A missing file returns "1", an error shows
		/// an alert and returns "1", and a key found on no line returns "".
		/// </summary>
		public string ReadEntryFromConfigFile(string strFileName, string strDataToRead)
		{
			string strReturn="";
			string strConfigFilePath, line;

			try
			{
				// CONFIGFILEPATH is set in ViewWillAppear. Before that it is null, and the path is
				// just "/" followed by the name.
				strConfigFilePath = CONFIGFILEPATH + "/" + strFileName;

				if (!File.Exists(strConfigFilePath))
				{
					return "1";
				}

				StreamReader file = new StreamReader(new FileStream(strConfigFilePath, FileMode.Open, FileAccess.Read));

				while ((line = file.ReadLine()) != null)
				{
					string strTemp = Security.Decrypt(line, Constants.ENC_DEC_KEY);

					if (strTemp.Contains(strDataToRead))
					{
						// The value is taken from the key's length onward, which is the text after
						// the key only when the key begins the line.
						strReturn = strTemp.Substring(strDataToRead.Length);
						break;
					}
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in RConfig");

				new NSAlert()
				{
					AlertStyle = NSAlertStyle.Warning,
					MessageText = "ErrorCode001.VC: Error in reading product config file. ",
					Icon = NSImage.ImageNamed(NSImageName.Caution)
				}.RunModal();

				strReturn =  "1";
			}

			return strReturn;
		}

		public override NSObject RepresentedObject
		{
			get
			{
				return base.RepresentedObject;
			}
			set
			{
				base.RepresentedObject = value;
			}
		}

		/// <summary>
		/// Reloads the outline view, then expands the top node and each of its direct children
		/// without expanding deeper levels, so newly added entries show at once.
		/// </summary>
		public void RefreshTree()
		{
			try
			{
				TreeOutlineView.ReloadData();
				TreeOutlineView.ExpandItem(nodeTree, false);

				if (nodeTree.HasChildren)
				{
					foreach (Node node in nodeTree.leaf)
					{
						TreeOutlineView.ExpandItem(node, false);
					}
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.RT01");
			}
		}

		/// <summary>
		/// Lets the user pick one or more .csv files and adds each one directly under nodeTree as a
		/// leaf, labeled with its path and record count. The first duplicate found ends the whole
		/// loop, so files after it in the selection are not added; the "Already Exists" alert
		/// appears only when a single file was chosen.
		/// </summary>
		public void AddFiles(NSObject sender)
		{
			try
			{
				NSOpenPanel dlg = NSOpenPanel.OpenPanel;
				nint result = 0;

				try
				{
					dlg.CanChooseFiles = true;
					dlg.AllowsMultipleSelection = true;
					dlg.CanChooseDirectories = false;
					dlg.AllowedFileTypes = new string[] { "csv" };
					result = dlg.RunModal();
				}
				catch (Exception Ex)
				{
					string str = string.Format("{0} exception caught", Ex);
					Log.WriteErrorLog(" " + str + " in VC.AF01");
					NSAlert alert = new NSAlert()
					{
						AlertStyle = NSAlertStyle.Warning,
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						InformativeText = "Error in adding file(s). Please try again.",
						MessageText = "Error"
					};
					alert.RunModal();

					return;
				}


				if (result == (int)NSModalResponse.OK)
				{
					NSUrl[] paths = dlg.Urls;

					// An OK result with no URLs is treated as an error and nothing is added.
					if (paths.Length == 0)
					{
						Log.WriteErrorLog("dlg.Urls size is 0 in VC.AF02");
						NSAlert alert = new NSAlert()
						{
							AlertStyle = NSAlertStyle.Warning,
							Icon = NSImage.ImageNamed(NSImageName.Caution),
							InformativeText = "Error in adding file(s). Please try again.",
							MessageText = "Error"
						};
						alert.RunModal();

						return;
					}

					FooterLabelText.StringValue = "Loading...";

					foreach (NSUrl url in paths)
					{
						string s = url.Path;

						FileInfo fi = new FileInfo(s);
						string csvFileName = fi.Name;
						// The name only has to contain "csv" somewhere, in any case; the panel
						// already limits the choice to csv files.
						int indexGeneric = csvFileName.IndexOf("csv", StringComparison.CurrentCultureIgnoreCase);

						if (indexGeneric != -1)
						{
							if (FindFileInInputList(s))
							{
								if (paths.Length == 1)
								{
									NSAlert alert = new NSAlert()
									{
										AlertStyle = NSAlertStyle.Warning,
										Icon = NSImage.ImageNamed(NSImageName.Caution),
										InformativeText = "Selected file(s) already exists. Please select some other file(s).",
										MessageText = "Already Exists",
									};

									alert.RunModal();
								}
								FooterLabelText.StringValue = " ";
								return;
							}

							string parentFolder = "";
							int index = -1;

							index = fi.DirectoryName.LastIndexOf("/");

							if (index != -1)
							{
								parentFolder = fi.DirectoryName.Substring(index + 1);
							}

							// Drops the last four characters, the ".csv" extension, to get the
							// prefix for piece names.
							csvFileName = csvFileName.Substring(0, csvFileName.Length - 4);

							int noOfRowCnt = 0;

							// Counts records by reading the whole file once. On a read error the
							// count stays at whatever was reached, and the file is still added.
							try
							{
								using (StreamReader sr = new StreamReader(s))
								{
									CsvReader csvReader = new CsvReader(sr, @",");
									while(csvReader.Read())
									{
										noOfRowCnt++;
									}


								}
							}
							catch (Exception Ex)
							{
								string str = string.Format("{0} exception caught", Ex);
								Log.WriteErrorLog(" " + str + " in VC.AF03");
							}

							// The label shows the path and count, for example "/x/data/a.csv
							// (120)".
							Node obj = new Node(s + " (" + noOfRowCnt + ")", s, parentFolder, csvFileName, (int)Node.StateType.PROCESSED, (int)Node.FormatType.CSV, noOfRowCnt);
							if (obj == null)
							{
								Log.WriteErrorLog("obj is Null in VC.AF04");
							}
							else
							{
								// New nodes start NOTPROCESSED, so GetSelectedItems and
								// DeleteNodes ignore them until the tree marks them.
								obj.State = (int)Node.StateType.NOTPROCESSED;
								obj.Parent = nodeTree;
								nodeTree.NodeList.Add(obj);
								inputList.Add(s);
								FooterLabelText.StringValue = " ";
								RefreshTree();
							}
						}
					}
				}
				else if (result != (int)NSModalResponse.Cancel)
				{
					Log.WriteErrorLog("result = 0 in VC.AF04");
					NSAlert alert = new NSAlert()
					{
						AlertStyle = NSAlertStyle.Warning,
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						InformativeText = "Error in adding file(s). Please try again.",
						MessageText = "Error"
					};
					alert.RunModal();
					FooterLabelText.StringValue = " ";
				}
											
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.AF05");

				FooterLabelText.StringValue = " ";
			}
		}

		/// <summary>
		/// Compares fileName with every entry exactly, case included. Returns true when any entry
		/// matches, and false for an empty list or on an error.
		/// </summary>
		public bool FindFileInInputList(string fileName)
		{
			try
			{
				bool ret = false;

				if (inputList.Count == 0)
				{
					ret = false;
				}

				inputList.ForEach(delegate (String item)
				{
					if (fileName == item)
					{
						ret = true;
					}
				});

				return ret;

			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.FFIIL01");
				return false;
			}
		}

		/// <summary>
		/// Removes the first entry equal to fileName and reports whether one was found. Any further
		/// equal entries stay.
		/// </summary>
		public bool RemoveItemFromInputList(string fileName)
		{
			try
			{
				bool ret = false;
				bool findFlag = false;

				if (inputList.Count == 0)
				{
					ret = false;
				}

				inputList.ForEach(delegate (String item)
				{
					if (fileName == item)
					{
						findFlag = true;
					}
				});

				if (findFlag)
				{
					inputList.Remove(fileName);
					ret = true;
				}
				else
				{
					ret = false;
				}

				return ret;

			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.FFIIL01");
				return false;
			}
		}

		/// <summary>
		/// Folder scanning runs in FillDataForTree on a worker. This method only collects the
		/// chosen URLs in folderUrls and returns.
		/// </summary>
		public void AddFolder(NSObject sender)
		{
			try
			{
				// Stays 1 after the worker is started. Only the error and cancel paths here and
				// the error paths in FillDataForTree reset it.
				AddFolderFlag = 1;

				NSOpenPanel dlg = NSOpenPanel.OpenPanel;
				nint result = 0;

				try
				{
					dlg.CanChooseFiles = false;
					dlg.AllowsMultipleSelection = true;
					dlg.CanChooseDirectories = true;
					dlg.AllowedFileTypes = new string[] { "csv" };
					result = dlg.RunModal();
				}
				catch (Exception Ex)
				{
					string str = string.Format("{0} exception caught", Ex);
					Log.WriteErrorLog(" " + str + " in VC.AFOL01");
					NSAlert alert = new NSAlert()
					{
						AlertStyle = NSAlertStyle.Warning,
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						InformativeText = "Error in adding folder(s). Please try again.",
						MessageText = "Error"
					};
					alert.RunModal();

					AddFolderFlag = 0;
					return;
				}

				if (result == (int)NSModalResponse.OK)
				{
					ShowProgressBar();
					FooterLabelText.StringValue = "Loading...";



					// Kept in a field because FillDataForTree reads the list on the worker after
					// this method has returned.
					folderUrls = dlg.Urls;

					if (folderUrls.Length == 0)
					{
						Log.WriteErrorLog("dlg.Urls size is 0 in VC.AFOL02");
						NSAlert alert = new NSAlert()
						{
							AlertStyle = NSAlertStyle.Warning,
							Icon = NSImage.ImageNamed(NSImageName.Caution),
							InformativeText = "Error in adding folder(s). Please try again.",
							MessageText = "Error"
						};
						alert.RunModal();
						AddFolderFlag = 0;

						HideProgressBar();
						FooterLabelText.StringValue = " ";
						
						return;
					}

					// The scan runs on a BackgroundWorker, so this method returns as soon as the
					// panel closes.
					BackgroundWorker bw = new BackgroundWorker();
					bw.DoWork += new DoWorkEventHandler(FillDataForTree);
					bw.RunWorkerAsync();
					return;
				}
				else if (result != (int)NSModalResponse.Cancel)
				{
					Log.WriteErrorLog("result = 0 in VC.AFOL04");
					NSAlert alert = new NSAlert()
					{
						AlertStyle = NSAlertStyle.Warning,
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						InformativeText = "Error in adding file(s). Please try again.",
						MessageText = "Error"
					};
					alert.RunModal();

					AddFolderFlag = 0;
					return;
				}

				AddFolderFlag = 0;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.AFOL05");
				AddFolderFlag = 0;
			}
		}

		/// <summary>
		/// Queued from FillDataForTree for each chosen folder whose path is already in inputList.
		/// </summary>
		public void AddFolderAlert()
		{
			try
			{
				NSAlert alert = new NSAlert()
				{
					AlertStyle = NSAlertStyle.Warning,
					Icon = NSImage.ImageNamed(NSImageName.Caution),
					InformativeText = "Selected folder(s) already exists. Please select some other folder(s).",
					MessageText = "Already Exists"
				};

				alert.RunModal();
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.AFOLA01");
			}
		}

		/// <summary>
		/// Depth-first search from node for the first node whose Name equals folder, checking the
		/// node itself first and then each child subtree in order. found is set to 1 on a match; it
		/// lets callers tell a match from null. It is never reset here, so callers set it to 0
		/// first.
		/// </summary>
		public Node searchFolder(Node node, string folder, ref int found)
		{
			try
			{
				if (node == null)
				{
					return null;
				}

				if (node.Name == folder)
				{
					found = 1;
					return node;
				}

				if (node.HasChildren)
				{
					foreach (Node item in node.leaf)
					{
						Node tempNode = searchFolder(item, folder, ref found);

						if (found == 1)
						{
							return tempNode;
						}
					}
				}

				return null;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.searchFolder func");
				return null;
			}
		}

		/// <summary>
		/// Finds how much of a file's folder chain already exists below node. The file path minus
		/// the root and its slash is split into segments, and each folder segment is searched from
		/// the last one found. Example: root /d/r and file /d/r/a/b/x.csv give a, b, x.csv; if a
		/// exists but b does not, foundLevel is 1, node ends on a and 1 is returned. If a is
		/// missing, 0 is returned and node may be left null.
		/// </summary>
		public int FindNode(ref Node node, string root, string folder, ref int foundLevel)
		{
			try
			{
				string[] subDir;
				// Remove(0, root.Length + 1) strips the root and the slash that follows it.
				var value = folder.Remove(0, root.Length + 1);
				subDir = value.Split('/');
				int dirLevel = subDir.Length;
				int found = 0;
				int actualDirLevel = 0;

				foundLevel = 0;

				Node tempNode = null;

				// The last segment is the file name, so only the first dirLevel - 1 segments, the
				// folders, are searched.
				for (actualDirLevel = 0; actualDirLevel < dirLevel - 1; actualDirLevel++)
				{
					found = 0;
					node = searchFolder(node, subDir[actualDirLevel], ref found);

					if (node == null)
					{
						found = 0;
						break;
					}

					tempNode = node;
					foundLevel++;
				}

				if (foundLevel > 0)
				{
					node = tempNode;
					
					return 1;
				}

				return 0;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.FindNode func");
				return 0;
            }
		}

		/// <summary>
		/// Splits the file path the same way as FindNode: /d/r and /d/r/a/x.csv give a and x.csv.
		/// Returns null on an error, and FillDataForTree then skips the file.
		/// </summary>
		public string [] getSubDirInfo(string root, string file)
		{
			try
			{
				var value = file.Remove(0, root.Length + 1);

				return value.Split('/');

			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.getSubDirInfo func");
				return null;
			}
		}

		/// <summary>
		/// This runs on a worker thread. It adds one DIR node per chosen folder and rebuilds the
		/// subfolder chain for every non-empty .csv below it, either from the first missing level
		/// or from the folder root. Each row is added on the main thread, and tree refreshes are
		/// queued to it.
		/// </summary>
		public void FillDataForTree(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread. For each chosen folder, it adds one DIR node under
			// nodeTree. For every non-empty .csv file below that folder, it rebuilds the chain of
			// subfolder nodes and then adds a leaf.
			try
			{
				foreach (NSUrl url in folderUrls)
				{
					string rootDir = url.Path;

					// A trailing slash is removed first, so LastIndexOf finds the slash before the
					// folder's own name.
					int index = rootDir.LastIndexOf("/", StringComparison.CurrentCulture);
					int len = rootDir.Length;

					if (index == len - 1)
					{
						rootDir = rootDir.Remove(index, 1);
						index = rootDir.LastIndexOf("/", StringComparison.CurrentCulture);
					}

					// A folder already added is skipped, with an alert on the main thread. The
					// check compares the exact path string.
					if (FindFileInInputList(rootDir))
					{
						BeginInvokeOnMainThread(delegate { AddFolderAlert(); });
						continue;
					}

					inputList.Add(rootDir);

					string tempDir = "";

					if(index != -1)
					{
						// tempDir is the parent of the chosen folder, such as /d for /d/r. Leaf
						// nodes store their output folder relative to it.
						tempDir = rootDir.Substring(0, index);
					}
					// EnumerateFiles walks all subfolders lazily as the loop below runs.
					IEnumerable<string> files = System.IO.Directory.EnumerateFiles(rootDir, "*.csv", System.IO.SearchOption.AllDirectories);

					Node rootNode = new Node(rootDir, rootDir, "", "", (int)Node.StateType.NOTPROCESSED, (int)Node.FormatType.DIR, 0);

					if (rootNode == null)
					{
						new NSAlert()
						{
							AlertStyle = NSAlertStyle.Critical,
							Icon = NSImage.ImageNamed(NSImageName.Caution),
							MessageText = "Memory allocation error during dir1 Tree creation.",
						}.RunModal();

						Log.WriteErrorLog("FileInfo: " + rootDir + " Memory allocation error in VC.FDFT01");

						AddFolderFlag = 0;
						BeginInvokeOnMainThread(delegate { HideProgressBar(); });
						BeginInvokeOnMainThread(delegate { ClearFooterStatusText(); });
						return;
					}

					rootNode.Parent = nodeTree;
					rootNode.State = (int)Node.StateType.NOTPROCESSED;
					// InvokeOnMainThread adds the node on the main thread and waits for it, so the
					// tree is up to date before FindNode searches it for the next file.
					InvokeOnMainThread(delegate { nodeTree.NodeList.Add(rootNode); });

					// subHeadNode stays on the chosen folder's node. rootNode below is reused as
					// the current parent and moves down the chain.
					Node subHeadNode = rootNode;

					foreach (string file in files)
					{
						try
						{
							if (!file.EndsWith("csv", StringComparison.CurrentCultureIgnoreCase))
							{
								continue;
							}

							FileInfo fi = new FileInfo(file);

							// Empty files get no node.
							if (fi.Length <= 0)
							{
								continue;
							}

							/*FIND SUBDIR IN NODE TREE BEGIN*/
							Node parentNode = subHeadNode;
							int parentNodeLevelFound = 0;
							int ret = FindNode(ref parentNode, rootDir, file, ref parentNodeLevelFound);
							Node subNode = rootNode;

							string[] subDir = getSubDirInfo(rootDir, file);

							if (subDir == null)
							{
								continue;
							}

							// ret 1 means some levels already exist: the code starts from the
							// deepest existing folder and adds only the missing levels, such as b
							// under a.
							if (ret == 1)
							{
								rootNode = parentNode;

								for (int i = parentNodeLevelFound; i < subDir.Length - 1; i++)
								{
									subNode = new Node(subDir[i], subDir[i], "", "", (int)Node.StateType.NOTPROCESSED, (int)Node.FormatType.DIR, 0);
									
									if (subNode == null)
									{
										Log.WriteErrorLog("FileInfo1: " + rootDir + "FileInfo2: " + file + " Memory allocation error in VC.FDFT02");

										AddFolderFlag = 0;
										BeginInvokeOnMainThread(delegate { HideProgressBar(); });
										BeginInvokeOnMainThread(delegate { ClearFooterStatusText(); });
										return;
									}

									subNode.State = (int)Node.StateType.NOTPROCESSED;
									subNode.Parent = rootNode;
									InvokeOnMainThread(delegate { rootNode.NodeList.Add(subNode); });
									rootNode = subNode;
								}
							}
							else
							{
								// When no level is found, every folder segment is added below the
								// chosen folder's node, stopping at the file name. A file directly
								// in the chosen folder gets no extra nodes.
								rootNode = subHeadNode;

								foreach (string dir in subDir)
								{
									if (dir == fi.Name)
									{
										break;
									}

									subNode = new Node(dir, dir, " ", "", (int)Node.StateType.NOTPROCESSED, (int)Node.FormatType.DIR, 0);

									if (subNode == null)
									{
										new NSAlert()
										{
											AlertStyle = NSAlertStyle.Critical,
											Icon = NSImage.ImageNamed(NSImageName.Caution),
											MessageText = "Memory allocation error during dir3 Tree creation.",
										}.RunModal();

										Log.WriteErrorLog("FileInfo1: " + rootDir + "FileInfo2: " + file + " Memory allocation error in VC.FDFT03");

										AddFolderFlag = 0;
										BeginInvokeOnMainThread(delegate { HideProgressBar(); });
										BeginInvokeOnMainThread(delegate { ClearFooterStatusText(); });
										return;
									}

									subNode.State = (int)Node.StateType.NOTPROCESSED;
									subNode.Parent = rootNode;
									InvokeOnMainThread(delegate { rootNode.NodeList.Add(subNode); });
									rootNode = subNode;
								}
							}
							/*FIND SUBDIR IN NODE TREE END*/

							string fileName = fi.Name;
							// Drops the ".csv" extension to get the prefix for piece names.
							fileName = fileName.Substring(0, fileName.Length - 4);

							string parentFolder = fi.DirectoryName;
							index = parentFolder.LastIndexOf("/", StringComparison.CurrentCulture);
							len = parentFolder.Length;

							if (index == len - 1)
							{
								parentFolder = parentFolder.Remove(index, 1);
							}

							// The output folder keeps the chosen folder's own name. For example,
							// tempDir /d and directory /d/r/a/b give "r/a/b", which the worker
							// appends to the destination.
							parentFolder = parentFolder.Substring(tempDir.Length + 1);
							int noOfRowCnt = 0;



							try
							{
								using (StreamReader sr = new StreamReader(file))
								{
									CsvReader csvReader = new CsvReader(sr, @",");

									while (csvReader.Read())
									{
										noOfRowCnt++;
									}
								}
							}
							catch (Exception Ex)
							{
								string str = string.Format("{0} exception caught", Ex);
								Log.WriteErrorLog(" " + str + " in VC.FDFT0401");
							}

							string strNodeName;

							// A count of 0, which a failed read can leave, shows only the name;
							// otherwise the label looks like "x.csv (12)".
							if (noOfRowCnt == 0)
							{
								strNodeName = fi.Name;
							}
							else
							{
								strNodeName = fi.Name + " (" + noOfRowCnt + ")";
							}

							Node leafNode = new Node(strNodeName, file, parentFolder, fileName, (int)Node.StateType.PROCESSED, (int)Node.FormatType.CSV, noOfRowCnt);

							if (leafNode == null)
							{
								new NSAlert()
								{
									AlertStyle = NSAlertStyle.Critical,
									Icon = NSImage.ImageNamed(NSImageName.Caution),
									MessageText = "Memory allocation error during dir4 Tree creation.",
								}.RunModal();

								Log.WriteErrorLog(" Memory allocation error in VC.FDFT04");

								AddFolderFlag = 0;
								BeginInvokeOnMainThread(delegate { HideProgressBar(); });
								BeginInvokeOnMainThread(delegate { ClearFooterStatusText(); });
								return;

							}
							leafNode.State = (int)Node.StateType.NOTPROCESSED;
							leafNode.Parent = rootNode;
							// Each leaf is added synchronously on the main thread and a tree
							// refresh is queued after it, so the tree grows while the scan runs.
							InvokeOnMainThread(delegate { rootNode.NodeList.Add(leafNode); });
							BeginInvokeOnMainThread(delegate { RefreshTree(); });
						}
						catch (Exception Ex)
						{
							string str = string.Format("{0} exception caught", Ex);
							Log.WriteErrorLog(" " + str + " in VC.FDFT08");
						}
					}
				}

				BeginInvokeOnMainThread(delegate { HideProgressBar(); });
				BeginInvokeOnMainThread(delegate { ClearFooterStatusText(); });
            } 
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.FDFT09");
				AddFolderFlag = 0;

				BeginInvokeOnMainThread(delegate { HideProgressBar(); });
				BeginInvokeOnMainThread(delegate { ClearFooterStatusText(); });

			}
		}

		public void ClearFooterStatusText()
		{
			FooterLabelText.StringValue = " ";
		}

		/// <summary>
		/// Blanks the mail header fields and the body. DeleteNodes calls it when the removed node
		/// is the selected row.
		/// </summary>
		public void ResetMailDetails()
		{
			try
			{
				Tab1From.StringValue = " ";
				Tab1From.ToolTip = " ";
				Tab1To.StringValue = " ";
				Tab1To.ToolTip = " ";
				Tab1Sub.StringValue = " ";
				Tab1Sub.ToolTip = " ";
				Tab1Date.StringValue = " ";
				Tab1Date.ToolTip = " ";
				Tab1Cc.StringValue = " ";
				Tab1Bcc.StringValue = " ";
				Tab1Att.StringValue = " ";
				MailBodyTextView.TextStorage.MutableString.SetString(new NSString(" "));
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.RMD01");
			}
		}

		public void UpdateZeroCountFooterLabel()
		{
			try
			{
				FooterLabelText.StringValue = "Items: 0";
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.SFS01");
			}
		}

		public void ShowLastLineInTable()
		{
		}

		/// <summary>
		/// Walks the tree and appends each PROCESSED node whose checkBoxFlag is ALLCHECKED to the
		/// four split lists, keeping them index-aligned. A node named "Root" that is NOTPROCESSED,
		/// or PROCESSED without children, ends the walk at once. Any other node with children is
		/// skipped along with its subtree when NOTPROCESSED, and otherwise the walk descends into
		/// it, so a qualifying folder node is listed as well as its qualifying children.
		/// </summary>
		public void GetSelectedItems (Node node)
		{
			try
			{
				if (node.Name == "Root")
				{
					if (node.State == (int)Node.StateType.NOTPROCESSED)
					{
						return;
					}
					else if (node.State == (int)Node.StateType.PROCESSED && (node.HasChildren == false))
					{
                         return;
					}
				}
				else
				{
					if (node.HasChildren)
					{
						if (node.State == (int)Node.StateType.NOTPROCESSED)
						{
							return;
						}
						else if (node.State == (int)Node.StateType.PROCESSED && node.checkBoxFlag == (int)Node.CheckBoxState.ALLCHECKED)
						{
							inputListFin.Add(node.FullName);
							inputListFinRoot.Add(node.root);
							inputListFinFile.Add(node.FileName);
							rowCountFin.Add(node.RowCount);
						}

					}
					else
					{
						if (node.State == (int)Node.StateType.PROCESSED && node.checkBoxFlag == (int)Node.CheckBoxState.ALLCHECKED)
						{
							inputListFin.Add(node.FullName);
							inputListFinRoot.Add(node.root);
							inputListFinFile.Add(node.FileName);
							rowCountFin.Add(node.RowCount);
						}
						return;
					}
				}

				foreach (Node obj in node.leaf)
				{
					GetSelectedItems(obj);
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.GetSelectedItems func");
			}
		}

		/// <summary>
		/// Asks for confirmation when any node is marked PROCESSED. It then runs DeleteNodes passes
		/// until a pass removes nothing, warns if no marked node was seen, clears every mark with
		/// ResetNodes and refreshes the tree.
		/// </summary>
		public void RemoveItem(NSObject sender)
		{
			try
			{
				bool flag = false;

				CheckForDeleteNodeSelection(nodeTree, ref flag);

				if (flag)
				{
					var alert = new NSAlert()
					{
						AlertStyle = NSAlertStyle.Warning,
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						InformativeText = "Are you sure, you want to remove the selected item(s) from tree control.",
						MessageText = "Remove Confirmation",
					};

					alert.AddButton("Yes");
					alert.AddButton("No");

					// "No" is the second button and cancels. Any other result goes ahead with the
					// removal.
					if (alert.RunModal() == (int)NSAlertButtonReturn.Second)
						return;
				}

				removeFlag = 0;
				deleteFlag = 1;

				// Each pass removes at most one node per sibling scan, so passes repeat while
				// deleteFlag comes back as 1.
				while (deleteFlag == 1)
				{
					deleteFlag = 0;
					DeleteNodes(nodeTree);
				}

				// removeFlag counts the marked nodes seen during the passes, so 0 means nothing
				// was marked.
				if (removeFlag == 0)
				{
					new NSAlert()
					{
						AlertStyle = NSAlertStyle.Warning,
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						InformativeText = "Please select onr or more items to remove.",
						MessageText = "No Selection",
					}.RunModal();
				}

				ResetNodes(nodeTree);

				RefreshTree();
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);

				Log.WriteErrorLog(" " + str + " in VC.TOVC01");
			}
		}

		public void ResetFooterStatus()
		{
			try
			{
				FooterLabelText.StringValue = " ";
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.RFS01");
			}
		}

		/// <summary>
		/// Sets bFlag when any node in the subtree is PROCESSED. It never clears the flag, so the
		/// caller starts it at false.
		/// </summary>
		public void CheckForDeleteNodeSelection(Node node, ref bool bFlag)
		{
			try
			{
				if (node.State == (int)Node.StateType.PROCESSED)
				{
					bFlag = true;
					return;
				}

				if (node.HasChildren)
				{
					foreach (Node obj in node.leaf)
					{
						CheckForDeleteNodeSelection(obj, ref bFlag);
					}
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.DN01");
			}
		}

		/// <summary>
		/// For a marked node other than the one whose FullName is "DesktopRoot", scans its parent's
		/// children for a marked node with the same Name. It removes that node by position from the
		/// parent's NodeList, drops its path from inputList and sets deleteFlag. The scan stops
		/// after one removal, and the walk then continues into the node's children.
		/// </summary>
		public void DeleteNodes(Node node)
		{
			try
			{
				if (node.State == (int)Node.StateType.PROCESSED)
				{
					removeFlag++;

					if (node.State == (int)Node.StateType.PROCESSED && node.FullName != "DesktopRoot")
					{
						int count = 0;

						if (removeList.Count > 0)
						{
							removeList.Clear();
						}

						// count is the position within node.Parent.leaf and is used as the index
						// into node.Parent.NodeList.
						foreach (Node item in node.Parent.leaf)
						{
							if (item.State == (int)Node.StateType.PROCESSED)
							{
								removeFlag++;

								if (item.State == (int)Node.StateType.PROCESSED && node.Name == item.Name)
								{
									// If the removed node is the selected row, the mail pane, the
									// table and the footer are cleared first.
									if (node.Name == curSelectedRowName)
									{
										ResetMailDetails();
										RPaneTable.ReloadData();
										ResetFooterStatus();
									}

									RemoveItemFromInputList(node.FullName);
									node.Parent.NodeList.RemoveAt(count);
									deleteFlag = 1;
									RefreshTree();
									break;
								}
							}
							count++;
						}
					}
				}

				if (node.HasChildren)
				{
					foreach (Node item in node.leaf)
					{
						DeleteNodes(item);
					}
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.DN01");
			}
		}

		/// <summary>
		/// Returns every node in the subtree to NOTPROCESSED, which clears all marks after a
		/// removal.
		/// </summary>
		public void ResetNodes(Node node)
		{
			try
			{
				node.State = (int)Node.StateType.NOTPROCESSED;

				if (node.HasChildren)
				{
					foreach (Node obj in node.leaf)
					{
						ResetNodes(obj);
					}
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.RN01");
			}
		}

		public void ShowStatus(string text)
		{
			StatusText.StringValue=text;
		}

		public void HideStatus(string text)
		{
			StatusText.StringValue = "";
		}

		public void ShowProgressBar()
		{
		}

		public void HideProgressBar()
		{
		}

		/// <summary>
		/// Rebuilds the export table from scratch on the main thread, with one row per file up to
		/// iFileCountForDisplay. A row is skipped when any of its lists is shorter than its index,
		/// as happens when the worker advanced the display count but failed before filling the
		/// lists. The table then scrolls to the last row.
		/// </summary>
		public void UpdateExportStatus()
		{
			try
			{
				Tab22DataSourceObj.Tab22TableList.Clear();


				for (int i = 0; i < iFileCountForDisplay; i++)
				{
					if (inputListFin.Count >= i + 1 && TotRecordCountList.Count >= i + 1 && TotExportedCountList.Count >= i + 1 && ExportedStatusList.Count >= i + 1)
					{
						Tab22DataSourceObj.Tab22TableList.Add(new Tab22Table(inputListFin[i], TotRecordCountList[i].ToString(), iNoOfRow.ToString(), TotExportedCountList[i].ToString(), ExportedStatusList[i]));
					}
				}

				Tab22Table.DataSource = Tab22DataSourceObj;
				Tab22Table.Delegate = new Tab22TableDelegate(Tab22DataSourceObj);
				Tab22Table.ReloadData();


				Tab22Table.ScrollRowToVisible(iFileCountForDisplay - 1);
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in UpdateExportStatus func");
			}
		}

		/// <summary>
		/// Collects the checked files, validates the rows-per-piece field, creates a timestamped
		/// output folder, hides the close button, reads the encoding and starts
		/// bkThreadSplittingCsv on a BackgroundWorker. Each failed check shows an alert and returns
		/// before the worker starts.
		/// </summary>
		public void SplitCSV(NSObject sender)
		{
			try
			{
				inputListFin.Clear();
				inputListFinRoot.Clear();
				inputListFinFile.Clear();
				rowCountFin.Clear();
				// The four lists are cleared and refilled together, so index i names the same file
				// in each.
				GetSelectedItems(nodeTree);
				iNoOfRow = 0;
				bHeaderFlag = false;
				iCheck1 = 0;
				iCheck2 = 0;
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.SC01");
			}

			try
			{
				if (inputListFin.Count <= 0)
				{
					new NSAlert()
					{
						AlertStyle = NSAlertStyle.Warning,
						Icon = NSImage.ImageNamed(NSImageName.Caution),
						InformativeText = "You have not selected any file/folders. Please select csv file/folder(s) from left side tree explorer.",
						MessageText = "Details Missing",
					}.RunModal();

					TabView.Select(TabView.Item(0));
					return;
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.SC02");
				return;
			}

			// Check1 counts only when it is enabled, and it is enabled only while Check2 is on.
			if (Check2.Enabled && Check2.State == NSCellStateValue.On)
			{
				iCheck2 = 1;
			}

			if (Check1.Enabled && Check1.State == NSCellStateValue.On)
			{
				iCheck1 = 1;
				bHeaderFlag = true;
			}

			string strRowCount = RowCount.StringValue;
			int iWrongInput = 0;

			if (strRowCount.Length <= 0)
			{
				new NSAlert()
				{
					AlertStyle = NSAlertStyle.Warning,
					Icon = NSImage.ImageNamed(NSImageName.Caution),
					InformativeText = "Please enter \"No of rows per split file.\"",
					MessageText = "Details Missing",
				}.RunModal();

				return;
			}

			try
			{
				// Because the text is upper-cased first, any letter in either case is caught by
				// the A–Z entries. A character not in this array, such as a space inside the
				// number, makes int.Parse throw; the catch leaves iNoOfRow at 0 and the check
				// below rejects it. Example: "12a" becomes "12A" and is flagged, while "1 2"
				// throws and ends as 0.
				char[] invalidChars = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', '~', '`', '!', '@', '#', '$', '%', '^', '&', '*', '(', ')', '_', '-', '+', '=', '/', '?', '>', '<', ',', ';', ':', '"', '[', '{', ']', '}', '|', '.' };

				if (strRowCount.ToUpper().IndexOfAny(invalidChars) > -1)
				{
					iWrongInput = 1;
				}
				else
				{
					iNoOfRow = int.Parse(strRowCount);
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in GSS004");
			}

			// iNoOfRow must be at least 1 from here on, because the worker takes iRowsInSplitFile %
			// iNoOfRow and a zero divisor would throw on every record.
			if (iWrongInput == 1 || iNoOfRow <= 0)
			{
				new NSAlert()
				{
					AlertStyle = NSAlertStyle.Warning,
					Icon = NSImage.ImageNamed(NSImageName.Caution),
					InformativeText = "Please select valid  \"No of rows per split file.\"",
					MessageText = "Wrong Details",
				}.RunModal();

				return;
			}

			try
			{
				TabView.Select(TabView.Item(1));
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.FSD02");
			}

			try
			{
				DateTime dtNow = DateTime.Now;
				// The folder name is entry 15 of the current culture's DateTime format list, so
				// its form depends on the culture settings.
				string strDateTime = dtNow.GetDateTimeFormats()[15];
				strDestPath = DestPath.StringValue + "/" + strDateTime;
				Directory.CreateDirectory(strDestPath);
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.FSD.03");
			}

			try
			{
				HideXButton();
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.FSD04");
			}

			// Read here on the main thread because it reads the popup. The worker only uses the
			// resulting encoding field.
			GetEncoding();

			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(bkThreadSplittingCsv);
			bw.RunWorkerAsync();
		}

		/// <summary>
		/// Lets the user pick one destination folder. On an error it shows the message and falls
		/// back to the Desktop.
		/// </summary>
		partial void BrowseClick(NSObject sender)
		{
			try
			{
				NSOpenPanel openPanel = NSOpenPanel.OpenPanel;
				openPanel.CanChooseFiles = false;
				openPanel.AllowsMultipleSelection = false;
				openPanel.CanChooseDirectories = true;

				if (openPanel.RunModal() == (int)NSModalResponse.OK)
				{
					DestPath.StringValue = openPanel.Url.Path;
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" "+str + " in VC.BC01");
				new NSAlert()
				{
					AlertStyle = NSAlertStyle.Warning,
					MessageText = "Error003: Error occured during destination folder selection. " + str + " Desktop has been set as a destination folder.",
					Icon = NSImage.ImageNamed(NSImageName.Caution)
				}.RunModal();

				DestPath.StringValue = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			}
		}

		/// <summary>
		/// Keeps Check1 tied to Check2: Check1 can be on only while Check2 is on, and turning
		/// Check2 off also clears Check1.
		/// </summary>
		partial void Check2Click(NSObject sender)
		{
			if (Check2.State == NSCellStateValue.On)
			{
				Check1.Enabled = true;
			}
			else
			{
				Check1.State = NSCellStateValue.Off;
				Check1.Enabled = false;
			}
		}

		/// <summary>
		/// Any exception that escapes SplitCSV, such as one from GetEncoding, is logged here.
		/// </summary>
		partial void SplitButtonClick(NSObject sender)
		{
			try
			{
				SplitCSV(this);
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.SBC01");
			}
		}

		/// <summary>
		/// Opens SavingLog.txt in the Desktop folder that ViewWillAppear creates. A failure is only
		/// logged.
		/// </summary>
		partial void Tab22ShowClick(NSObject sender)
		{
			try
			{
				string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				logFilePath = logFilePath + "/TalsaTix/" + Constants.PRODUCTNAMEDIR + "/SavingLog.txt";
				Process.Start(logFilePath);
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
                Log.WriteErrorLog(" " + str + " in VC.T22SHC01");
			}
		}

		/// <summary>
		/// On Ok it sets StopFlag. The worker sees it at its next field, record or file check,
		/// leaves the current record unwritten and marks the file Aborted.
		/// </summary>
		partial void Tab22StopClick(NSObject sender)
		{
			try
			{
				var alert = new NSAlert()
				{
					AlertStyle = NSAlertStyle.Informational,
					InformativeText = "Are you sure, you want to stop ?",
					MessageText = "Abort",
					Icon = NSImage.ImageNamed(NSImageName.Caution)
				};

				alert.AddButton("Ok");
				alert.AddButton("Cancel");

				if (alert.RunModal() == (int)NSAlertButtonReturn.First)
				{
					StopFlag = true;
				}
			}
			catch (Exception Ex)
			{
				string str = string.Format("{0} exception caught", Ex);
				Log.WriteErrorLog(" " + str + " in VC.T22SC01");
			}
		}
    }
}
