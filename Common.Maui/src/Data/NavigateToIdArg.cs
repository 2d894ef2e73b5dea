/*
 * Navigation argument naming a target and an id; ToId is -1 when none is given.
 */
namespace Common.Maui.Data
{
    public class NavigateToIdArg(string target, int toId = -1)
    {
        public string Target { get; } = target;

        public int ToId { get; set; } = toId;
    }
}
