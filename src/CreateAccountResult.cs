/// <summary>
/// Lists account creation outcomes; None is zero, the default value.
/// </summary>
public enum CreateAccountResult
{
    None, AccountExist, AccountCreated, WrongId, InvalidEmail, InvalidData, InvalidPass, InvalidLogin
}
