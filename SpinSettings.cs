/// <summary>
/// Settings of the spins an odds service serves (none are set yet).
/// </summary>
public class SpinSettings
{
}
