/// <summary>
/// Three members, from dash_atkbuff as 0 through atkskill_double as 2.
/// </summary>
public enum EventBasedPerkFunctionType
{
    dash_atkbuff,
    stage_jump_atkbuff,
    atkskill_double
}
