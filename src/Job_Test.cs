/// <summary>
/// Subclass of Job that adds or overrides nothing.
/// </summary>
public class Job_Test : Job
{
}
