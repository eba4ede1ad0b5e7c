// Stand-in for Firebase Cloud Messaging (not its code): a subscriber to TokenReceived gets a new
// registration token at once; no server is here to send messages.
using System;

namespace Firebase.Messaging {

	public class TokenReceivedEventArgs : EventArgs {
		public string Token;
	}

	public class FirebaseMessage {
		public string From;
	}

	public class MessageReceivedEventArgs : EventArgs {
		public FirebaseMessage Message;
	}

	public static class FirebaseMessaging {
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived {
			add { value (null, new TokenReceivedEventArgs { Token = Guid.NewGuid ().ToString ("N") }); }
			remove { }
		}

		public static event EventHandler<MessageReceivedEventArgs> MessageReceived {
			add { }
			remove { }
		}
	}
}
