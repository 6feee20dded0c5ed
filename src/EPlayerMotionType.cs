public enum EPlayerMotionType
{
    // Attack_0..3 index EffectController.SwordLinePools; names are Animator triggers
    Attack_0,
    Attack_1,
    Attack_2,
    Attack_3,
    Idle,
    soulatk
}
