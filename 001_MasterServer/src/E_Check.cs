/// <summary>
/// Two-state flag; C_Movement sets e_yes on Outcontrol.m_e_check after ResetPlayer.
/// </summary>
public enum E_Check
{
    e_no = 0,
    e_yes = 1,
}
