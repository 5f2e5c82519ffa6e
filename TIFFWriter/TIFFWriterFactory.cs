using System;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace TIFFWriter
{
    /// <summary>
    /// Entry point the host uses to get a TIFF writer for a given output path.
    /// </summary>
    class TIFFWriterFactory : IWriterFactory
    {
        #region Private Variables

        private const string CLASS_NAME = "TIFFWriterFactory";
        
        #endregion

        /// <summary>
        /// This function will be called by the client to create an instance of IWriter
        /// </summary>
        /// <param name="p_objCreateParam">Object in which all required properties for the writer
        /// will be initialized by the client before making the call</param>
        /// <returns>Returns an instance of IWriter</returns>
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            const string methodName = "CreateInstance";
            TORTEZA.Writer.TIFFWriter objTiffWr = null;
            // Any constructor failure is logged and null is returned, so callers must check for
            // null rather than expect an exception.
            try
            {
                objTiffWr = new TIFFManager(p_objCreateParam.p_strPath);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + methodName + " :: " + exp.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + exp.StackTrace);
            }
            finally
            {
                p_objCreateParam = null;
            }
            return objTiffWr;
        }
    }
}
