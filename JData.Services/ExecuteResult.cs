/*
 * Carries a write's affected row count and, on failure, the exception message.
 */
namespace JData.Services
{
    public class ExecuteResult
    {
        public int AffectedRowCount;
        public object Message;
        public object Members;
    }
}
