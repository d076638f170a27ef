using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Creates a writer for the given parameters.
    /// </summary>
    public abstract class IWriterFactory
    {
        public abstract IWriter CreateInstance(SysWriterCommon.CreateWriterParams p_objCreateParam);
    }

    /// <summary>
    /// Writes folders and their items into a destination; reports each item through the export events.
    /// </summary>
    public abstract class IWriter
    {
        public event Action<ItemInfo> OnExportSuccess;
        public event Action<ItemInfo> OnExportFailure;

        public abstract bool AddFolder(Folder p_objFolder);
        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objCreateParamsItem);
        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objItems);
        public abstract Guid GetWriterID();
        public abstract void Release();

        protected void RaiseOnExportSuccess(ItemInfo p_objInfo)
        {
            OnExportSuccess?.Invoke(p_objInfo);
        }

        protected void RaiseOnExportFailure(ItemInfo p_objInfo)
        {
            OnExportFailure?.Invoke(p_objInfo);
        }
    }

    public class SysWriterCommon
    {
        public enum Mode
        {
            CREATE,
            INCREMENTAL
        }

        /// <summary>
        /// p_strPath is the destination folder (or a file in it); SizeLimit and IsHtml are the export options.
        /// </summary>
        public struct CreateWriterParams
        {
            public string p_strPath;
            public Mode objMode;
            public long SizeLimit;
            public bool IsHtml;
        }
    }

    public struct CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
    }

    public enum ItemType
    {
        CLASS_MAIL
    }

    /// <summary>
    /// The item that an export event reports.
    /// </summary>
    public class ItemInfo
    {
        public string FolderPath;
        public string ReaderID;
        public string Subject;
        public ItemType Type;
    }
}
