/*
 * Forwards sign-in and call-handling settings to the engine's backend without calling it directly.
 * Each method wraps the matching backend method in a delegate and posts it, with its arguments, to
 * the engine's event queue. Every call returns at once, before the backend has run, and reports no
 * result or failure to the caller.
 */
using System;
using Melralix.Models.Auth;

namespace Melralix
{
	public class AuthService : IAuthService
	{
		private Engine m_engine;

		public AuthService(Engine engine)
		{
			m_engine = engine;
		}

		public virtual void SetCredentials(string userName, string password)
		{
			// The delegate and both strings are queued together. The backend method later receives
			// them on the queue's thread, in the order the posts were made.
			m_engine.m_eventQueue.PostEvent(new Action<string, string>(m_engine.m_backend.CredentialsSet), userName, password);
		}

		public virtual void SetSipCredentials(string userName, string password, string providerDomain)
		{
			m_engine.m_eventQueue.PostEvent(new Action<string, string, string>(m_engine.m_backend.SipCredentialsSet), userName, password, providerDomain);
		}

		public virtual void ClearRegistration()
		{
			m_engine.m_eventQueue.PostEvent(new Action(m_engine.m_backend.RegistrationClear));
		}

		public virtual void ClearCredentials()
		{
			m_engine.m_eventQueue.PostEvent(new Action(m_engine.m_backend.CredentialsClear));
		}

		public virtual void SetDefaultURL(string url)
		{
			m_engine.m_eventQueue.PostEvent(new Action<string>(m_engine.m_backend.DefaultUrlSet), url);
		}

		public virtual void AutoRejectSet(bool enabled)
		{
			m_engine.m_eventQueue.PostEvent(new Action<bool>(m_engine.m_backend.AutoRejectSet), enabled);
		}
	}
}
