public enum PlayerStates
{
    IsRunning,
    IsCrounch,
    IsShooting
}
