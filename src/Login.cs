/*
 * PlayerData is a serializable record of account fields; Login has no members.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public string Name;
    public string ID;
    public string E_Mail;
    public string Passcode;
    public string PhoneNumber;
}

public class Login : MonoBehaviour
{
}
