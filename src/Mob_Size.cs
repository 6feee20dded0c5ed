public enum Mob_Size
{
}
