
namespace MailExaminerManager
{
}
