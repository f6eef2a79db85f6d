/*
 * Runs a one-shot authentication step for a user who is already logged in. On Enter it passes the
 * user's Id, Token and PasswordMD5 to the services object. It then forwards the result to
 * whichever optional parameterless callback matches and removes itself from mController. If the
 * user is not logged in, the flow removes itself at once and neither callback runs.
 */
using CydeRio.Core;

namespace CydeRio
{
    public class AuthenticateFlow : UpdateableFlow
    {
        protected User mUser;
        protected CydeRio_Services mServices;
        protected OnUserInput_Emtpy mOnAuthenticationSuccess;
        protected OnUserInput_Emtpy mOnAuthenticationFail;

        public AuthenticateFlow(User aUser, CydeRio_Services aServices, OnUserInput_Emtpy aOnAuthenticationSuccess, OnUserInput_Emtpy aOnAuthenticationFail)
        {
            mUser = aUser;
            mServices = aServices;
            mOnAuthenticationSuccess = aOnAuthenticationSuccess;
            mOnAuthenticationFail = aOnAuthenticationFail;
        }

        override public void Enter()
        {
            Authenticate();
        }

        override public void Exit()
        {
            mUser = null;
            mServices = null;
            mOnAuthenticationSuccess = null;
            mOnAuthenticationFail = null;
        }

        virtual public void Authenticate()
        {
            if (!mUser.IsLoggedIn())
            {
                mController.RemoveFlow(this);
                return;
            }

            mServices.Authenticate(mUser.Id, mUser.Token, mUser.PasswordMD5, OnAuthenticationSuccess, OnAuthenticationFail);
        }

        /// <summary>
        /// The success string from the service is discarded; callers only learn that authentication
        /// succeeded.
        /// </summary>
        virtual public void OnAuthenticationSuccess(string aSuccess)
        {
            if (mOnAuthenticationSuccess != null)
            {
                // The callback runs before RemoveFlow, so it still sees this flow registered with
                // mController.
                mOnAuthenticationSuccess();
            }

            mController.RemoveFlow(this);
        }
        /// <summary>
        /// The failure reason is dropped, so mOnAuthenticationFail cannot tell callers why
        /// authentication failed.
        /// </summary>
        virtual public void OnAuthenticationFail(string aReason)
        {
            if (mOnAuthenticationFail != null)
            {
                mOnAuthenticationFail();
            }

            mController.RemoveFlow(this);
        }
    }
}
