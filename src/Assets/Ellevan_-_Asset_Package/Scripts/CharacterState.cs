/// <summary>
/// Three character states, with idle, walk and run sharing one grounded value.
/// </summary>
public enum CharacterState
{
    IdleWalkRun,
    Jump,
    Airborne
}
