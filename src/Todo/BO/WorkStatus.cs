/*
 * Declares three work states with explicit integer values.
 */
namespace BusinessLayer.Todo.BO
{
    public enum WorkStatus
    {
        /// <summary>
        /// Being zero, Pending is the default value of an unassigned WorkStatus.
        /// </summary>
        Pending=0,
        Done=1,
        NotDone=2
        
    }
}
