/*
 * Declares the callback signatures that flows and panels use to report user input. They range from
 * no-argument events and single values (string, int, bytes, action, Ad, CHThread, SortType) to
 * login, message and profile-update calls with several fields. The class is empty; the delegates
 * sit at namespace level.
 */
using Android.OS;
using System.Collections.Generic;

namespace CydeRio.Core
{
    public class CydeRio_UserInputDelegates
    {
    }

    public delegate void OnUserInput_Emtpy();
    public delegate void OnUserInput_SelectString(string aString);
    public delegate void OnUserInput_SelectInt(int aInt);
    public delegate void OnUserInput_SelectByteArray(byte[] aBytes);
    /// <summary>
    /// Passes an Action along, as LoginFlow does with its post-login action when handing off to
    /// completion or registration.
    /// </summary>
    public delegate void OnUserInput_SelectAction(System.Action aAction);
    public delegate void OnUserInput_SelectAd(Ad aAd);
    public delegate void OnUserInput_SelectCHThread(CHThread aThread);
    public delegate void OnUserInput_SelectSortType(SortType aSortType);
    public delegate void OnUserInput_Login(string aUsername, string aPassword);
    public delegate void OnUserInput_MessageUser(int aUserId, string aMessage);
    /// <summary>
    /// aReceiveReplyToComments is passed as a string, and extra profile fields come as a dictionary
    /// keyed by int.
    /// </summary>
    public delegate void OnUserInput_UpdateUser(string aFirstname, string aLastname, string aEmail, string aZip, string aUsername, string aPassword, string aReceiveReplyToComments, Dictionary<int, string> aDimensions);
}
