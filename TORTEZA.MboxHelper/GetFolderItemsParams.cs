/*
 * Groups thread parameters, a folder ID and get options into one value.
 */
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon; // GetParams

namespace TORTEZA.MboxHelper
{
    public struct GetFolderItemsParams
    {
        public ThreadParams m_objThreadParam;
        public FolderID m_objFolderId;
        public GetParams m_oGetParams;
    }
}
