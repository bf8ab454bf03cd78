/// <summary>
/// Names the three states a ball can be in.
/// </summary>
public enum BallStates
{
    Waiting,
    Shooting,
    OnTheFloor
}
