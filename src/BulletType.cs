/// <summary>
/// Two projectile kinds: an ordinary bullet or a rocket.
/// </summary>
public enum BulletType
{
    bullet,
    rocket
}
