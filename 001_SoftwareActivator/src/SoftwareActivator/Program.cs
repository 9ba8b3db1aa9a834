using System;
using System.Linq;
using System.Windows.Forms;
using PriteNor;

namespace SoftwareActivator {
	static class Program {
		/// <summary>
		/// 	Main Program Entry Point
		/// </summary>
		/// <param name = "args">
		/// 	Program Arguments
		/// </param>
		[STAThread]
		static void Main( string[] args ) {
			// Local State Variables
			bool isValid = true;
			bool activate = true;

			// Local Variables
			ImagineApplication application = ImagineApplication.Invalid;

			// Ensure we have valid Arguments
			if ( args.Count() < 2 ) {
				// Arguments past the second are ignored.
				isValid = false;
			}

			// Get Activation or Deactivation Type
			if ( isValid ) {
				string arg = args [ 0 ];

				// Exact, case-sensitive match; any other first argument is rejected.
				if ( arg.Equals( Activation.ActivationTypeArgumentString( true ) ) ) {
					activate = true;
				} else if ( arg.Equals( Activation.ActivationTypeArgumentString( false ) ) ) {
					activate = false;
				} else {
					isValid = false;
				}
			}


			// Ensure we have a valid Application
			if ( isValid ) {
				application = ImagineApplications.ApplicationForArgument( args [ 1 ] );
			}
			// Also true when an earlier check failed, since application keeps its Invalid default;
			// an unknown product name lands here too.
			if ( application == ImagineApplication.Invalid ) {
				isValid = false;
			}


			// Should we Activate?
			if ( isValid ) {
				//// Standard Windows Initialization Code
				Application.EnableVisualStyles();
				// Must run before any form is created, or Windows Forms throws.
				Application.SetCompatibleTextRenderingDefault( false );

				//// Run Main Application /////
				if ( activate ) {
					Application.Run( new ActivationForm( application ) );
				} else {
					Application.Run( new DeactivationForm( application ) );
				}
			} else {
				// Critical Error
				MessageBox.Show( "Critical Activation Error!" );
				Application.Exit();
			}
		} // MAIN_METHOD
	} // CLASS_PROGRAM
} // NAMESPACE
