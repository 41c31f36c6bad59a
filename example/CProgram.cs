using System;
using Telviro.Common.Components.ProgramSecurity;

namespace Telviro.Common.Example
{
  // ****************************************
  // **                                    **
  // ** CProgram :: EXAMPLE                **
  // **                                    **
  // ****************************************

  /// <summary>
  /// Przykład: dane licencji programu z argumentów wiersza poleceń.
  /// </summary>
  public static class CProgram
  {
    /// <summary>
    /// Argumenty: nazwa programu, ścieżka licencji, kody licencji.
    /// </summary>
    public static void Main( string[] i_sarrArgs )
    {
      // Needs at least two arguments. With fewer, the array length is negative and the allocation
      // throws. With exactly two, the code list is empty, and that is accepted.
      int[] narrProgramCodes = new int[ i_sarrArgs.Length - 2 ];
      for ( int nIndex = 0; nIndex < narrProgramCodes.Length; nIndex++ )
        narrProgramCodes[ nIndex ] = int.Parse( i_sarrArgs[ nIndex + 2 ] );
      // pliki i wersja = null (default)
      CProgramSecurityData oData = new CProgramSecurityData( i_sarrArgs[ 0 ], null, null, i_sarrArgs[ 1 ], narrProgramCodes, null );
      Console.WriteLine( oData.p_sProgramName );
      Console.WriteLine( string.Join( ", ", oData.p_narrProgramCodes ) );
      // Version was passed as null, so this prints the four parts of the entry assembly version.
      Console.WriteLine( string.Join( ".", oData.p_narrProgramVersion ) );
      Console.WriteLine( oData.p_sLicencePathFile );
      // Register file was null, so this is the default "Reg.sec" under the given licence path.
      Console.WriteLine( oData.p_sRegisterPathFile );
      Console.WriteLine( oData.p_bAllowLimitedRunning );
    }
  }
  // CProgram
}
