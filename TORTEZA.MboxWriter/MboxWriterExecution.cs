using System;
using System.Collections;
using System.IO;
using System.Text;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using Logger;

namespace TORTEZA.MboxWriter
{
	/// <summary>
	/// Summary description for MboxWriter.
	/// </summary>
	internal class MboxWriterExecution:MboxWriter 
	{
        private String m_DestinationFolder = string.Empty;
		private long m_Size = 0;
		private bool m_IsHTML = false;
        private ExceptionLogger m_LogFileObj = new ExceptionLogger("SysFolderHierarchyView");
        private Hashtable m_CreatedMboxFiles = new Hashtable();
        private Guid m_guid;
		private TORTEZA.Writer.SysWriterCommon.Mode m_Mode;
		internal FileStream oMBoxFile = null;
		internal BinaryWriter oSW = null;

        //DW-3400: Regarding Performance suggestions ...........
        //initialize through constructor.....
        public MboxWriterExecution(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
        {
            try
            {
				string pth = null;
				if (System.IO.File.Exists(p_objCreateParam.p_strPath))
					pth = System.IO.Path.GetDirectoryName(p_objCreateParam.p_strPath);
				else
					pth = p_objCreateParam.p_strPath;

				m_DestinationFolder = pth;
                //DW-4970: Incremental Export not working for MBox
                m_Mode = p_objCreateParam.objMode;
                m_Size = p_objCreateParam.SizeLimit;
                m_IsHTML = p_objCreateParam.IsHtml;
                m_guid = System.Guid.NewGuid();
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError("SysFolderHierarchyView", "MboxWriter (constructor)", ex.Message);
            }
        }

        /// <summary>
        /// This method creates a Mbox for the name passed after checking for its path
        /// </summary>
        /// <param name="p_FilePath">Destination and Mbox file name</param>
		private void createMboxFile(string p_FilePath)
		{
            // CREATE starts a file anew only the first time this writer opens it; after that it appends.
            string strFullPath = Path.GetFullPath(p_FilePath);
            bool bCreate = m_Mode == TORTEZA.Writer.SysWriterCommon.Mode.CREATE && !m_CreatedMboxFiles.ContainsKey(strFullPath);
            try
            {
                SaveMBox();
                if (bCreate)
					oMBoxFile = new FileStream(p_FilePath, FileMode.Create);
                else
                    oMBoxFile = new FileStream(p_FilePath, FileMode.Append, FileAccess.Write);

                oSW = new BinaryWriter(oMBoxFile);
                m_CreatedMboxFiles[strFullPath] = true;
            }
            catch (System.Exception)
            {
				try
				{
					// With \\?\, the path is passed to the Unicode version of the function and you can use up to 32,767 characters. But you must use fully qualified paths. The "?" tells Windows to skip any parsing and send the path straight to the filesystem.
					string ph = "\\\\?\\" + p_FilePath;// Prepend \\?\ before passing the path
					// Return a handle to file
					Microsoft.Win32.SafeHandles.SafeFileHandle fh = FilePathCreation.CreateFile(ph, FilePathCreation.EFileAccess.GenericWrite, FilePathCreation.EFileShare.None, IntPtr.Zero, bCreate ? FilePathCreation.ECreationDisposition.CreateAlways : FilePathCreation.ECreationDisposition.OpenAlways, 0, IntPtr.Zero);

					int r = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
					if (fh.IsInvalid)
					{
						m_LogFileObj.LogError("SysFolderHierarchyView", "createMboxFile", "File handle is invalid.");
					}
					else
					{
						if (m_Mode == TORTEZA.Writer.SysWriterCommon.Mode.CREATE)
							oMBoxFile = new FileStream(fh, FileAccess.Write);
						if (m_Mode == TORTEZA.Writer.SysWriterCommon.Mode.INCREMENTAL)
							oMBoxFile = new FileStream(fh, FileAccess.Write);
						oMBoxFile.Seek(0, SeekOrigin.End);

						oSW = new BinaryWriter(oMBoxFile);
						m_CreatedMboxFiles[strFullPath] = true;
					}
				}
				catch (Exception ex)
				{
					m_LogFileObj.LogError("SysFolderHierarchyView", "createMboxFile", ex.Message);
				}
            }
        }

        /// <summary>
        /// This method will be taking Folder object as input param 
        /// and implement the logic required for Adding the particular Folder by using the object that
        /// is being passed as Input
        /// </summary>
		/// <returns>Retruns true if succeeded</returns>
        /// <param name="p_objFolder">Folder object</param>
		public override bool AddFolder(Folder p_objFolder)
		{
			bool success = false;
			string strMailFileName = String.Empty;
            try
            {
                if (p_objFolder != null)
                {
                    /*DW-11080 */
                    string subdir = m_DestinationFolder + System.IO.Path.DirectorySeparatorChar + p_objFolder.m_folderPath.TrimStart('\\').Replace('\\', System.IO.Path.DirectorySeparatorChar);

                    if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                        p_objFolder.m_strFolderName = RemoveInvalidCharsFromFileName(p_objFolder.m_strFolderName);
                    else p_objFolder.m_strFolderName = "LongPathMailStore";
                    if (subdir.Length > 258)
                    {
                        if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                        {
                            if (p_objFolder.m_strFolderName.Length > 64)
                            {
                                p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20) + "LongPathFile";

                                subdir = Path.Combine(m_DestinationFolder, "LongPathMailsFolder", p_objFolder.m_strFolderName);
                            }
                        }
                        else subdir = Path.Combine(m_DestinationFolder, "LongPathMailsFolder", "LongPathMailStore");
                    }
                    try
                    {
                        if (!System.IO.Directory.Exists(subdir))
                            System.IO.Directory.CreateDirectory(subdir);
                    }
                    catch (System.Exception schIOex)
                    {
                        m_LogFileObj.LogError("SysFolderHierarchyView", "AddFolder", schIOex.Message);
                    }
                    /*DW-11080 */
                    if (p_objFolder.m_strFolderName.Length > 64)
                    {
                        p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20)+"LongPathFile";
                    }
                    strMailFileName = subdir.TrimEnd('\\') + System.IO.Path.DirectorySeparatorChar + p_objFolder.m_strFolderName + ".mbox";
                    if (!System.IO.File.Exists(strMailFileName))
                        createMboxFile(strMailFileName); 
                    else
                        createMboxFile(strMailFileName, true);                    
                    success = oMBoxFile != null;
                }
                else
                    success = false;
            }
            catch (System.Exception ex)
            {
                m_LogFileObj.LogError("SysFolderHierarchyView", "AddFolder", ex.Message);
            }
            return success;
		}

        /// <summary>
        /// This method will be taking the Folder and CreateParams[] as input params 
        /// and implement the logic required for Adding the particular folder data by using the objects that
        /// are being passed as Input
        /// </summary>
        /// <param name="p_objFolder">Folder object</param>
        /// <param name="p_objCreateParamsItem">CreateParams object</param>
		public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objCreateParamsItem)
		{
			bool success = false;
			try
			{
				if (p_objFolder != null)
				{
                    AddFolder(p_objFolder);
				}
				foreach (CreateParams item in p_objCreateParamsItem)
				{
					success = AddItem(p_objFolder, item);
				}
			}
			catch (Exception ex)
			{
                m_LogFileObj.LogError("SysFolderHierarchyView", "AddFolderItems", ex.Message);
			}
			return success;
		}
		
        /// <summary>
        /// This method will be taking the Folder and CreateParams as input params 
        /// and implement the logic required for Adding the particular folder data by using the objects that
        /// are being passed as Input
        /// </summary>
        /// <param name="p_objFolder">Folder object</param>
        /// <param name="p_objItems">CreateParams objects</param>
		public override bool AddItem(Folder p_objFolder, CreateParams p_objItems)
		{
			bool success = false;
			Mail objMail = null;
			ItemInfo info = new ItemInfo();
            GenericMessageItem objGenericMessageItem = p_objItems.objGenericMsgItem;
			String strMailFileName = string.Empty;
			try
			{
               //DW-4970: Incremental Export not working for MBox
                if (p_objFolder != null)
                {
                    string subdir = Path.Combine(m_DestinationFolder, RemoveInvalidChar(p_objFolder.m_folderPath).TrimStart('\\'));
                    /*DW-11080 */
                    if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                        p_objFolder.m_strFolderName = RemoveInvalidCharsFromFileName(p_objFolder.m_strFolderName);
                    else p_objFolder.m_strFolderName = "LongPathMailStore";
                    if (subdir.Length >= 248)
                    {
                        if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                        {
                            if (p_objFolder.m_strFolderName.Length > 64)
                            {
                                p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20);
                            }
                            string ParentFolderName = new DirectoryInfo(p_objFolder.m_folderPath).Parent.Name;
                            subdir = Path.Combine(m_DestinationFolder, "CDTPL", ParentFolderName, p_objFolder.m_strFolderName);

                        }
                        else subdir = Path.Combine(m_DestinationFolder, "CDTPL", "LongPathMailStore");
                    }
                    try
                    {
                        if (!System.IO.Directory.Exists(subdir))
                            System.IO.Directory.CreateDirectory(subdir);
                    }
                    catch (System.Exception)
                    {
                    }
                    /*DW-11080 */
                    if (p_objFolder.m_strFolderName.Length > 64)
                    {
                        p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20) + "LongPathFile";
                    }
                    strMailFileName = subdir.TrimEnd('\\') + System.IO.Path.DirectorySeparatorChar + p_objFolder.m_strFolderName + ".mbox";

                    if (!System.IO.File.Exists(strMailFileName))
                        createMboxFile(strMailFileName);
                    else
                        createMboxFile(strMailFileName, true);                   

                }
				success = false;
				objMail = null;

				#region Item Chart Logging
                info = new ItemInfo();
				info.FolderPath = p_objFolder.m_folderPath;
				info.ReaderID =p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID.ToString();
				if (objGenericMessageItem != null)
				{ 

					switch(objGenericMessageItem.m_objIPMClassType)
					{
						case IPMClassType.CLASS_MAIL:
							#region message
							objMail = (Mail)objGenericMessageItem;
							if (objMail.m_ItemSize > 100)
							{
								objMail.m_strEMLFilePath = null;
							}
							if (String.IsNullOrEmpty(objMail.m_strEMLFilePath))
								//DW-4692 && Incremental Issue
								success = addEMLFromMIME(objMail); //DW-10990
							else
								success = addEMLFromPath(objMail.m_strEMLFilePath);
							info.Subject = objMail.Subject;
							info.Type = ItemType.CLASS_MAIL;
							if (success)
								this.RaiseOnExportSuccess(info);
							else
								this.RaiseOnExportFailure(info);							
							break;

							#endregion
					}
				}
				#endregion
                return success;
			}
			catch(Exception ex)
			{
                m_LogFileObj.LogError("SysFolderHierarchyView", "AddItem", ex.Message);
				return false;
			}
			finally
			{
				if (oSW != null)
				{
					oSW.Flush();
				}
			}
		}

        /// <summary>
        /// This method is used to Remove Invalid Characters from the given string
        /// </summary>
        /// <param name="strString">string with lm characters</param>
        public static string RemoveInvalidChar(string strString)
		{
			string FinalString = "";
			try
			{
                string[] arStrNow = strString.Split('\\');

				for (int intCounter = 0; intCounter < arStrNow.Length; intCounter++)
				{
					if (!string.IsNullOrEmpty(arStrNow[intCounter]))
					{
                        foreach (char rep in Path.GetInvalidFileNameChars())
                            arStrNow[intCounter] = arStrNow[intCounter].Replace(rep, '_');
                        FinalString = FinalString + Path.DirectorySeparatorChar + arStrNow[intCounter];
					}
				}
			}
			catch (Exception ex)
			{
			}
			return FinalString.TrimStart(Path.DirectorySeparatorChar);
		}

        /// <summary>
        /// Replace invalid path / Folder charecters with _
        /// </summary>
        /// <param name="strString">Path</param>
		private string removeInvalidChar(string strString)
		{
			try
			{
                if ((strString.Contains("/") == true))
                {
                    strString = strString.Replace("/", "_");
                }
                if ((strString.Contains("//") == true))
                {
                    strString = strString.Replace("//", "_");
                }
                if ((strString.Contains("*") == true))
                {
                    strString = strString.Replace("*", "_");
                }
                if ((strString.Contains("?") == true))
                {
                    strString = strString.Replace("?", "_");
                }
                if ((strString.Contains("\"") == true))
                {
                    strString = strString.Replace("\"", "_");
                }
                if ((strString.Contains("<") == true))
                {
                    strString = strString.Replace("<", "_");
                }
                if ((strString.Contains(">") == true))
                {
                    strString = strString.Replace(">", "_");
                }
                if ((strString.Contains("|") == true))
                {
                    strString = strString.Replace("|", "_");
                }
                if ((strString.Contains(" ") == true))
                {
                    strString = strString.Replace(" ", "_");
                }
				return strString;
			}
			catch (Exception ex)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "removeInvalidChar()", ex.Message + ex.StackTrace);
			}
			return null;
		}

        /// <summary>
        /// This method creates a created mbox file path in case not exists
        /// </summary>
        /// <param name="p_FilePath">Path of the Mbox file</param>
        /// <param name="p_AlreadyExistFlag">Flag determines's if the path already exists</param>
		private void createMboxFile(string p_FilePath, bool p_AlreadyExistFlag)
		{
			try
			{
				if(oMBoxFile == null || oMBoxFile.Name != Path.GetFullPath(p_FilePath))
					createMboxFile(p_FilePath);
				if(oSW == null)
				{					
					if(oMBoxFile.Name != p_FilePath)
						oMBoxFile = new FileStream(p_FilePath, FileMode.Append, FileAccess.Write);						
					oSW = new BinaryWriter(oMBoxFile);
				}
			}
			catch (Exception ex)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "createMboxFile", ex.Message + ex.StackTrace);
			}
		}

        /// <summary>
        /// This method will add the eml Path to the converted Mbox
        /// </summary>
        /// <param name="sEMLPath">Eml File Path</param>
		public bool addEMLFromPath(string sEMLPath)
		{
			Chilkat.Email oEmail = null;
			string strToFile = "";
			string final = null;
			bool blnSuccess = false;
            try
            {
				oEmail = new Chilkat.Email();
				#region Adding email from path
				/* DW-4692 : Issue straight away write to temp output MIME file with out loading attachment files. */
				try
				{
					blnSuccess = oEmail.LoadEml(sEMLPath);
				}
				catch (Exception loadsEmlEx)
				{
					blnSuccess = oEmail.LoadEml(sEMLPath);
				}

				if (blnSuccess != true)
					throw new Exception(oEmail.LastErrorText);

				System.Text.StringBuilder sEML = new System.Text.StringBuilder("From ");

				//DW-3918: Attachment exporting not successful for nsf to mail.
				string sFrom = formatSenderEmailAddress(oEmail.FromAddress);
				sEML = sEML.Append(sFrom).Append(" ").Append(oEmail.LocalDate.DayOfWeek.ToString().Substring(0, 3)).Append(" ");
				sEML = sEML.Append(oEmail.LocalDate.ToString("MMMM").Substring(0, 3)).Append(" ").Append(oEmail.LocalDate.Day).Append(" ").Append(oEmail.LocalDate.TimeOfDay.ToString()).Append(" ").Append(oEmail.LocalDate.Year);
                try
                {
                    string s_EMLBody;
                    if (oEmail.HasHtmlBody())
                    {
                        s_EMLBody = oEmail.GetHtmlBody().Replace("\nFrom", "\n From").Replace("\nfrom", "\n from");
                        oEmail.SetHtmlBody(s_EMLBody);
                    }
                    else
                    {
                        oEmail.Body = oEmail.Body.Replace("\nFrom", "\n From").Replace("\nfrom", "\n from");
                    }
                    try
                    {
                        strToFile = oEmail.GetMime();
                    }
                    catch (Exception ecc)
                    {
						try
						{
							WriteBinary(sEMLPath, sEML);
							return false;
						}
						catch (Exception Exs)
						{
							m_LogFileObj.LogError("SysFolderHierarchyView", "addEMLFromPath", ecc.Message);
						}
	                }
                }
				catch (Exception ecc)
				{
					m_LogFileObj.LogError("SysFolderHierarchyView", "addEMLFromPath", ecc.Message);
                }
				try
				{
					if (strToFile.Substring(strToFile.Length - 2, 2) == "\r\n")
					{
						strToFile = strToFile.Substring(0, strToFile.Length - 2);
					}
					final = sEML.ToString() + "\r\n" + strToFile + "\r\n\r\n";
					oSW.Write(System.Text.Encoding.UTF8.GetBytes(final));
				}
				catch (Exception ecc)
				{
					try
					{
						return WriteBinary(sEMLPath, sEML);
					}
					catch (Exception edx)
					{
						m_LogFileObj.LogError("SysFolderHierarchyView", "addEMLFromPath", edx.Message);
					}
				}
                #endregion
			}
			catch (Exception ex)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "addEMLFromPath", ex.Message);
				return false;
			}
            finally
            {
                if (oEmail != null)
                {
                    oEmail.Dispose();
                    oEmail = null;
                }
                //To remove from memory...
                strToFile = null; 
                final = null;
                //clearing un-used memory..
                GC.Collect();
            }
			return true;
		}

        /// <summary>
        /// This method will write to the MIME with what the Chikat emall File provides as a App Dependent Object
        /// </summary>
        /// <param name="sEMLPath">Eml Path</param>
        /// <param name="sEML">App Dependent Object Value</param>
		private bool WriteBinary(string sEMLPath, StringBuilder sEML)
		{
			StreamReader sReadFile = null;
			try
			{
				#region Logic to write symbols irrespective of Encoding
				StringBuilder sEMLFile = new StringBuilder();
				oSW.Write(System.Text.Encoding.UTF8.GetBytes(sEML.ToString()));
				oSW.Write(System.Text.Encoding.UTF8.GetBytes("\r\n"));
				string sEMLContent;
				sReadFile = new StreamReader(sEMLPath);
				while ((sEMLContent = sReadFile.ReadLine()) != null)
				{
					oSW.Write(System.Text.Encoding.UTF8.GetBytes(sEMLContent + "\r\n"));
				}
				sReadFile.Close();
				sReadFile.Dispose();
				oSW.Write(System.Text.Encoding.UTF8.GetBytes("\r\n\r\n"));
				#endregion
				return true;
			}
			catch (Exception ex)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "WriteBinary", ex.Message);
			}
			finally
			{
				if (sReadFile != null)
					sReadFile.Dispose();
				GC.Collect();
			}
			return false;
		}

        /// <summary>
        /// Copies EML to MIME 
        /// </summary>
        /// <param name="p_objMail">Reader's Mail Object</param>
		private bool addEMLFromMIME(Mail p_objMail)
		{
			System.Text.StringBuilder sEML = new StringBuilder();
			string strToFile = string.Empty;
			string final = string.Empty;
			string strBuffer = string.Empty;
			
			Chilkat.Email oEmail = null;
			#region Adding EML from MIME
			try
			{
				oEmail = new Chilkat.Email();
				if (!string.IsNullOrEmpty(p_objMail.To)) oEmail.AddMultipleTo(p_objMail.To);
				if (!string.IsNullOrEmpty(p_objMail.CC)) oEmail.AddMultipleCC(p_objMail.CC);
				if (!string.IsNullOrEmpty(p_objMail.BCC)) oEmail.AddMultipleBcc(p_objMail.BCC);
				if (!string.IsNullOrEmpty(p_objMail.Subject)) oEmail.Subject = p_objMail.Subject;
				oEmail.FromAddress = formatSenderEmailAddress(p_objMail.SenderEmailAddress);
				//DW-11082: mbox not able to export post MSG file or exported emails
				sEML = sEML.Append("From ");
				sEML = sEML.Append(oEmail.FromAddress).Append(" ").Append(p_objMail.ReceivedDateTime.DayOfWeek.ToString().Substring(0, 3)).Append(" ");
				sEML = sEML.Append(p_objMail.ReceivedDateTime.ToString("MMMM").Substring(0, 3)).Append(" ").Append(p_objMail.ReceivedDateTime.Day).Append(" ").Append(p_objMail.ReceivedDateTime.TimeOfDay.ToString()).Append(" ").Append(p_objMail.ReceivedDateTime.Year);
				// DW-2375 - MBOX - All Body reads as attachments
				if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
				{
					strBuffer = p_objMail.HTMLBody;
				}
				else if (!string.IsNullOrEmpty(p_objMail.Body))
				{
					strBuffer = p_objMail.Body;
				}
				oEmail.EmailDate = p_objMail.ReceivedDateTime;
				oEmail.LocalDate = p_objMail.ReceivedDateTime;
				//DW-2375: MBOX - All Body reads as attachments
				
				string largAttachmentFilePath = null;
				StreamWriter sw = null;
				if (p_objMail.Attachments != null)
				{

					for (int iCount = 0; iCount < p_objMail.Attachments.Count; iCount++)
					{
						try
						{
							//DW-4642: Hidden attachments not exported.(Also, Hidden property of Attachment object implemented)
							Attachment objAttach = p_objMail.Attachments[iCount];
							string strEMLAttachmentPath = m_DestinationFolder;
							#region identifying large attachments
							if (p_objMail.m_ItemSize > 100)
							{
								strEMLAttachmentPath = strEMLAttachmentPath + System.IO.Path.DirectorySeparatorChar + "LargAttach";
								if (!System.IO.Directory.Exists(strEMLAttachmentPath))
								{
									System.IO.Directory.CreateDirectory(strEMLAttachmentPath);
								}
								largAttachmentFilePath = Path.Combine(m_DestinationFolder, "LargeAttachment.csv");
								if (!System.IO.File.Exists(largAttachmentFilePath))
								{
									FileStream fs = System.IO.File.Create(largAttachmentFilePath);
									fs.Close();
									sw = new System.IO.StreamWriter(largAttachmentFilePath);
									sw.WriteLine("Folder,Mail Subject, Attachment name");
								}
								else if (sw == null)
									sw = new System.IO.StreamWriter(largAttachmentFilePath, true);
							}
							#endregion
							else
							{
								strEMLAttachmentPath = strEMLAttachmentPath + System.IO.Path.DirectorySeparatorChar + "Attach";
								if (!System.IO.Directory.Exists(strEMLAttachmentPath))
								{
									System.IO.Directory.CreateDirectory(strEMLAttachmentPath);
								}
							}
							// ---DW-4434 - Changes for MBOX Export
							strEMLAttachmentPath = strEMLAttachmentPath + System.IO.Path.DirectorySeparatorChar + RemoveInvalidCharsFromFileName(objAttach.FileName);

							byte[] byteAttachmentData = objAttach.AsArray;
							#region Inline  Image processing
							//DW-3967:
							if (objAttach.Hidden)
							{
								strBuffer = processingInlineImages(strBuffer, oEmail, objAttach, strEMLAttachmentPath, byteAttachmentData);
							}
							else if (objAttach.IsEmbeded)
							{
								System.IO.File.WriteAllBytes(strEMLAttachmentPath, byteAttachmentData);
								if (p_objMail.m_ItemSize < 100)
									oEmail.AddFileAttachment(strEMLAttachmentPath);
								else
								{
									#region Adding largeAttachment to csv
									if (iCount == 0)
										sw.WriteLine(p_objMail.m_strFolderPath + "," + p_objMail.Subject + "," + objAttach.FileName);
									else
										sw.WriteLine(" " + "," + "" + "," + objAttach.FileName);
									sw.Flush();
									#endregion
								}
							}
							else
							{
								try
								{
									System.IO.File.WriteAllBytes(strEMLAttachmentPath, byteAttachmentData);
									if (p_objMail.m_ItemSize < 100)
										oEmail.AddFileAttachment(strEMLAttachmentPath);
									else
									{
										#region Adding largeAttachment to csv
										if (iCount == 0)
											sw.WriteLine(p_objMail.m_strFolderPath + "," + p_objMail.Subject + "," + objAttach.FileName);
										else
											sw.WriteLine("" + "," + "" + "," + objAttach.FileName);
										sw.Flush();
										#endregion
									}
								}
								catch (Exception inEx)
								{
									m_LogFileObj.LogError("SysFolderHierarchyView", "test3", inEx.Message);
								}
							}
							#endregion
						}
						catch (Exception inEx)
						{
							m_LogFileObj.LogError("SysFolderHierarchyView", "test2", inEx.Message);
							m_LogFileObj.LogError("SysFolderHierarchyView", "addEMLFromMIME", inEx.Message);
						}
					}
					if (sw != null)
						sw.Close();
				}
				strBuffer = formatBody(p_objMail, strBuffer, oEmail);
                #endregion
                strToFile = oEmail.GetMime();
                if (strToFile.Substring(strToFile.Length - 2, 2) == "\r\n")
                {
                    strToFile = strToFile.Substring(0, strToFile.Length - 2);
                }
                final = sEML.ToString() + "\r\n" + strToFile + "\r\n\r\n";
                oSW.Write(System.Text.Encoding.UTF8.GetBytes(final));
            }
			catch (Exception ex)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "addEMLFromMIME", ex.Message);
				return false;
			}
			finally
			{
				if (null != oEmail)
				{
					oEmail.Dispose();
					oEmail = null;
				}
				GC.Collect();
				//DW-4434 - Changes for MBOX Export
				try
				{
					if (System.IO.Directory.Exists(m_DestinationFolder + System.IO.Path.DirectorySeparatorChar + "Attach"))
					{
						System.IO.Directory.Delete(m_DestinationFolder + System.IO.Path.DirectorySeparatorChar + "Attach", true);
					}
				}
				catch (Exception ex) { }
			}
			return true;
		}

        /// <summary>
        /// Merges 3 byte arrays into a single one
        /// </summary>
        /// <param name="a1">array 1</param>
        /// <param name="a2">array 2.</param>
        /// <param name="a3">array 3</param>
		private byte[] Combine(byte[] a1, byte[] a2, byte[] a3)
		{
			byte[] byteRF = new byte[a1.Length + a2.Length + a3.Length];
			System.Array.Copy(a1, 0, byteRF, 0, a1.Length);
			System.Array.Copy(a2, 0, byteRF, a1.Length, a2.Length);
			System.Array.Copy(a3, 0, byteRF, a1.Length + a2.Length, a3.Length);
			return byteRF;
		}

        /// <summary>
        /// Formats the Sender EMail Address And returns the formatted Email address
        /// </summary>
        /// <param name="p_SenderEmailAddress">Email ID</param>
		private string formatSenderEmailAddress(string p_SenderEmailAddress)
		{
			try
			{
				string formattedEmailAddress = p_SenderEmailAddress;
				if (string.IsNullOrEmpty(p_SenderEmailAddress))
					formattedEmailAddress = "???@???.com";
				else if (p_SenderEmailAddress.Contains("@") != true)
					formattedEmailAddress = "???@???.com";
				return formattedEmailAddress;
			}
			catch (Exception ecc)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "formatSenderEmailAddress", ecc.Message);
			}
			return "";
		}

        /// <summary>
        /// Formats the Mail Body - replacing "\nFrom" with "\n From" and "\nfrom" with "\n from"
        /// </summary>
        /// <param name="p_objMail">Reader's Mail Object</param>
        /// <param name="f_Body">Body text to format</param>
		private string formatBody(Mail p_objMail, string f_Body, Chilkat.Email oEmail)
		{
			try
			{
				if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
				{
					f_Body = f_Body.Replace("\nFrom", "\n From").Replace("\nfrom", "\n from");
					oEmail.SetHtmlBody(f_Body);
				}
				else if (!string.IsNullOrEmpty(p_objMail.Body))
				{
					f_Body = f_Body.Replace("\nFrom", "\n From").Replace("\nfrom", "\n from");
					oEmail.Body = f_Body;
				}
			}
			catch (Exception ecc)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "formatBody", ecc.Message);
			}
			return f_Body;
		}

        /// <summary>
        /// Replaces the SRC of Images with CIDs, Image are added as attachments and replced with the MIME detail at the process
        /// </summary>
        /// <param name="f_Body">Details at that point of time in process</param>
        /// <param name="oEmail">Details at that point of time in process</param>
        /// <param name="p_Attachmnt">Attachament</param>
        /// <param name="AttachPath">Attachment Path</param>
        /// <param name="f_Data">Attachment Data</param>
		private string processingInlineImages(string f_Body, Chilkat.Email oEmail, Attachment p_Attachmnt, string AttachPath, byte[] f_Data)
		{
			try
			{
				System.IO.File.WriteAllBytes(AttachPath, f_Data);
			}
			catch (Exception ex)
			{ }
			//DW-3967: Exported Inline of Multi-value HTML contains unnecessary text
			string contentID = oEmail.AddRelatedFile(AttachPath);
			System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("src=");
			System.Text.RegularExpressions.MatchCollection matches = reg.Matches(f_Body);
			if (matches.Count > 0)
			{
				foreach (System.Text.RegularExpressions.Match match in matches)
				{
					try
					{
						int start = match.Index;

						int end = f_Body.IndexOf("\"", start + 5);
						int length = end - 2;
						int extlen = length - (start + 4);
						string subString = f_Body.Substring(start + 5, extlen + 1);
						if (subString.Contains(p_Attachmnt.FileName))
						{
							f_Body = f_Body.Replace(subString, "cid:" + contentID);
						}
					}
					catch (Exception ex)
					{
						m_LogFileObj.LogError("SysFolderHierarchyView", "processingInlineImages", ex.Message);
					}
				}
			}
			return f_Body;
		}

        /// <summary>
        /// This method will return the unique GUID which is assigned for every WriterObject
        /// </summary>
		public override System.Guid GetWriterID()
		{
			return m_guid;
		}

        /// <summary>This method will close the mbox file at any instance where in it will be 
        /// called</summary>
		public void SaveMBox()
		{
			try
			{
				if (oMBoxFile != null)
				{
					oMBoxFile.Close();
					oMBoxFile = null;
					oSW = null;
				}
			}
			catch (Exception ex)
			{
				m_LogFileObj.LogError("SysFolderHierarchyView", "SaveMBox", ex.Message);
			}
		}

        /// <summary>Releases the Instance and Links</summary>
		public override void Release()
		{
			SaveMBox();
		}

        /// <summary>
        /// This method is used to Remove Invalid Characters from the given filename
        /// </summary>
        /// <param name="filename">File name</param>
		private String RemoveInvalidCharsFromFileName(String filename)
		{
			String sanitisedNamePart = filename;

			foreach (char replaceChar in Path.GetInvalidFileNameChars())
				sanitisedNamePart = sanitisedNamePart.Replace(replaceChar, '_');

			if (sanitisedNamePart.Length > 240)
			{
				sanitisedNamePart = sanitisedNamePart.Substring(0, 240);
			}
			return sanitisedNamePart;
		}
	}
}
