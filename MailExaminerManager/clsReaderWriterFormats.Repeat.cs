using TORTEZA.SysWriterCommon;

namespace MailExaminerManager
{
}
