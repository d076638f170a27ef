using System;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MboxWriter
{
	/// <summary>
	/// Summary description for MboxWriterFactory.
	/// </summary>
	public class MboxWriterFactory:IWriterFactory
	{
        //DW-3400: Regarding Performance suggestions ...
		/// <summary>
		/// This methods creates an instance of Object MboxWriter
		/// </summary>
		/// <param name="p_objCreateParam">Parameters for creating the writer</param>
        public override IWriter CreateInstance(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
		{
			return new MboxWriterExecution(p_objCreateParam);
		}
	}
}
