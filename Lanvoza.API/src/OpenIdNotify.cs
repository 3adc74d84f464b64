using System;

namespace Lanvoza.API
{
    /// <summary>
    /// The answer of an OpenID service (QQ ...) after the visitor signed in there, as its plug-in
    /// reads it. Verify checks the answer with the service, using the plug-in's settings XML, and
    /// raises Authenticated with the visitor's OpenID, or Failed with the reason.
    /// </summary>
    public abstract class OpenIdNotify
    {
        public event EventHandler<AuthenticatedEventArgs> Authenticated;

        public event EventHandler<FailedEventArgs> Failed;

        public abstract void Verify(int timeout, string configXml);

        protected virtual void OnAuthenticated(string openId)
        {
            if (this.Authenticated != null)
            {
                this.Authenticated(this, new AuthenticatedEventArgs(openId));
            }
        }

        protected virtual void OnFailed(string message)
        {
            if (this.Failed != null)
            {
                this.Failed(this, new FailedEventArgs(message));
            }
        }
    }

    public class AuthenticatedEventArgs : EventArgs
    {
        private string openId;

        public AuthenticatedEventArgs(string openId)
        {
            this.openId = openId;
        }

        public string OpenId
        {
            get
            {
                return this.openId;
            }
        }
    }

    public class FailedEventArgs : EventArgs
    {
        private string message;

        public FailedEventArgs(string message)
        {
            this.message = message;
        }

        public string Message
        {
            get
            {
                return this.message;
            }
        }
    }
}
