// Stand-in for the C++/CLI runtime's module start-up support (what the Microsoft compiler links
// into a mixed-mode module): the load exceptions, the progress marks, the language support holder
// and the uninitializer that runs registered handlers when the domain unloads or the process exits.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails {
	internal enum Progress {
		Clear
	}

	internal enum __scrt_native_startup_state {
		__scrt_native_startup_not_started
	}

	/// <summary>
	/// Holds the gcroot&lt;String^&gt; with the message of the current start-up stage.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport { }

	/// <summary>
	/// The type whose module is this module.
	/// </summary>
	internal class ThisModule { }

	internal class ModuleLoadException : Exception {
		public ModuleLoadException(string message) : base(message) { }

		public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException {
		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException) {
			NestedException = nestedException;
		}

		/// <summary>The exception the clean-up threw after the one that stopped the load.</summary>
		public Exception NestedException { get; }
	}

	/// <summary>
	/// Runs the added handlers, last added first, when the domain unloads or the process exits.
	/// </summary>
	internal class ModuleUninitializer : Stack {
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private ModuleUninitializer() {
			AppDomain.CurrentDomain.DomainUnload += SingletonDomainUnload;
			AppDomain.CurrentDomain.ProcessExit += SingletonDomainUnload;
		}

		internal void AddHandler(EventHandler handler) {
			lock (this) {
				Push(handler);
			}
		}

		private void SingletonDomainUnload(object source, EventArgs arguments) {
			lock (this) {
				while (Count > 0) {
					((EventHandler)Pop())(source, arguments);
				}
			}
		}
	}
}
