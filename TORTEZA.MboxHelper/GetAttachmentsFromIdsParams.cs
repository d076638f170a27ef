/*
 * Groups thread parameters with an array of attachment IDs as one value.
 */
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MboxHelper
{
    public struct GetAttachmentsFromIdsParams
    {
        public ThreadParams m_objThreadParam;
        public AttachmentID[] m_objAttachmentIds;
    }
}
