/*
 * Builds the HTML writer for the writer framework: CreateInstance constructs an HTMLManager over
 * the path in the creation parameters and returns it as an IWriter.
 */
using System;
using TORTEZA.Writer;
using HtmlWriter;

namespace HTMLWriter
{
    internal class HTMLWriterFactory : IWriterFactory
    {
        private const string CLASS_NAME = "HTMLWriterFactory";

        public override IWriter CreateInstance(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
        {
            const string FUNCTION_NAME = "CreateInstance";
            HTMLWriter objHtmlWriter = null;
            // If construction throws, the error and stack trace are logged and null is returned,
            // so callers must check the result.
            try
            {
                objHtmlWriter = new HTMLManager(p_objCreateParam.p_strPath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("HTMLWriterFactory->" + FUNCTION_NAME + " :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                p_objCreateParam = null ;
            }
            return objHtmlWriter;
        }
    }
}
