namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Options for reading a folder's items: m_iMaxItems limits how many are read, 0 reads all.
    /// </summary>
    public struct GetParams
    {
        public int m_iMaxItems;
    }
}
