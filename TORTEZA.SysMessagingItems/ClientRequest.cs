/*
 * Defines colon-prefixed string constants with no state or methods, so a program can refer to each
 * value by name.
 */
using Logger;
using System.Xml.Serialization;

namespace TORTEZA.SysMessagingItems
{
    public class ClientRequest
    {
        /// <summary>
        /// Being const, each value is compiled into any assembly that uses it, so changing one
        /// requires rebuilding those assemblies.
        /// </summary>
        public const string INDEX = ":INDEX";
        public const string RESET = ":ResetVariables";
        public const string LOAD_DLL = ":LoadDll";
        public const string SEARCH = ":Search";
        public const string CREATE = ":CreateInstance";
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile";
        public const string PARAMS = ":PARAMS";
    }
}
