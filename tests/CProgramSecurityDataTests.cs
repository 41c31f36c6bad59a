/*
 * These xUnit tests pin down how CProgramSecurityData fills its fields: defaults when arguments
 * are omitted or null, joining a given folder with file names, replacing disk parameters and
 * version after construction, and refusing bad input with ArgumentException. Each test builds its
 * own instances, so no state is shared between tests.
 */
using System;
using System.Reflection;
using Telviro.Common.Components.ProgramSecurity;
using Xunit;

namespace Telviro.Common.Tests
{
  // ****************************************
  // **                                    **
  // ** CProgramSecurityDataTests :: TESTS **
  // **                                    **
  // ****************************************

  /// <summary>
  /// Testy danych lokalnego mechanizmu licencji.
  /// </summary>
  public class CProgramSecurityDataTests
  {
    /// <summary>
    /// Domyślne pliki, ścieżka i wersja z aplikacji głównej.
    /// </summary>
    [Fact]
    public void Constructor_AppliesDefaults()
    {
      CProgramSecurityData oData = new CProgramSecurityData( "Apteka", new int[ 2 ] { 21, 22 } );
      // The expected version is read from the entry assembly of the running test host, so this
      // test follows whatever version that host reports, split into Major, Minor, Build and
      // Revision.
      Version oVersion = Assembly.GetEntryAssembly().GetName().Version;
      Assert.Equal( "Apteka", oData.p_sProgramName );
      Assert.Equal( new int[ 2 ] { 21, 22 }, oData.p_narrProgramCodes );
      Assert.Equal( new int[ 4 ] { oVersion.Major, oVersion.Minor, oVersion.Build, oVersion.Revision }, oData.p_narrProgramVersion );
      // With no path or file names given, both files are expected under the relative folder
      // "..\Licence\".
      Assert.Equal( "..\\Licence\\Licence.sec", oData.p_sLicencePathFile );
      Assert.Equal( "..\\Licence\\Reg.sec", oData.p_sRegisterPathFile );
      Assert.False( oData.p_bAllowLimitedRunning );
    }
    /// <summary>
    /// Podany kod i wersja są użyte bez zmian.
    /// </summary>
    [Fact]
    public void Constructor_UsesGivenCodeAndVersion()
    {
      // A single int code is expected to become a one-element code array, and null file names and
      // path fall back to the defaults.
      CProgramSecurityData oData = new CProgramSecurityData( "Apteka", null, null, null, 7, new int[ 4 ] { 1, 2, 3, 4 } );
      Assert.Equal( new int[ 1 ] { 7 }, oData.p_narrProgramCodes );
      Assert.Equal( new int[ 4 ] { 1, 2, 3, 4 }, oData.p_narrProgramVersion );
    }
    /// <summary>
    /// Podane pliki łączone ze ścieżką bez jej końcowych ukośników.
    /// </summary>
    [Fact]
    public void PathFiles_JoinPathWithoutTrailingBackslashes()
    {
      // The path ends in two backslashes; both are expected to be dropped and exactly one added,
      // so "F:\Lic\\" plus "A.sec" gives "F:\Lic\A.sec".
      CProgramSecurityData oData = new CProgramSecurityData( "Apteka", "A.sec", "B.sec", "F:\\Lic\\\\", 21, null );
      Assert.Equal( "F:\\Lic\\A.sec", oData.p_sLicencePathFile );
      Assert.Equal( "F:\\Lic\\B.sec", oData.p_sRegisterPathFile );
    }
    /// <summary>
    /// Przeniesienie plików, a NULL przywraca domyślne.
    /// </summary>
    [Fact]
    public void ChangeDiskParams_MovesFilesAndNullsRestoreDefaults()
    {
      CProgramSecurityData oData = new CProgramSecurityData( "Apteka", 21 );
      oData.ChangeDiskParams( "L.sec", "R.sec", "D:\\Sec\\" );
      Assert.Equal( "D:\\Sec\\L.sec", oData.p_sLicencePathFile );
      Assert.Equal( "D:\\Sec\\R.sec", oData.p_sRegisterPathFile );
      // Null arguments are expected to bring back the default files even after an earlier change
      // to other values.
      oData.ChangeDiskParams( null, null, null );
      Assert.Equal( "..\\Licence\\Licence.sec", oData.p_sLicencePathFile );
      Assert.Equal( "..\\Licence\\Reg.sec", oData.p_sRegisterPathFile );
    }
    /// <summary>
    /// Zmiana wersji programu.
    /// </summary>
    [Fact]
    public void ChangeProgramVersion_ReplacesVersion()
    {
      CProgramSecurityData oData = new CProgramSecurityData( "Apteka", 21 );
      oData.ChangeProgramVersion( new int[ 4 ] { 5, 6, 7, 8 } );
      Assert.Equal( new int[ 4 ] { 5, 6, 7, 8 }, oData.p_narrProgramVersion );
      // Changing the version must leave the program name untouched.
      Assert.Equal( "Apteka", oData.p_sProgramName );
    }
    /// <summary>
    /// Błędne dane są odrzucane.
    /// </summary>
    [Fact]
    public void BadInput_IsRefused()
    {
      Assert.Throws<ArgumentException>( () => new CProgramSecurityData( "", 21 ) );
      Assert.Throws<ArgumentException>( () => new CProgramSecurityData( null, 21 ) );
      Assert.Throws<ArgumentException>( () => new CProgramSecurityData( "Apteka", -1 ) );
      Assert.Throws<ArgumentException>( () => new CProgramSecurityData( "Apteka", null ) );
      // An empty file name is refused, whereas null means "use the default".
      Assert.Throws<ArgumentException>( () => new CProgramSecurityData( "Apteka", "", null, null, 21, null ) );
      // Only four-part versions are accepted: three parts here and five parts or null below all
      // throw.
      Assert.Throws<ArgumentException>( () => new CProgramSecurityData( "Apteka", null, null, null, 21, new int[ 3 ] ) );
      CProgramSecurityData oData = new CProgramSecurityData( "Apteka", 21 );
      Assert.Throws<ArgumentException>( () => oData.ChangeProgramVersion( new int[ 5 ] ) );
      Assert.Throws<ArgumentException>( () => oData.ChangeProgramVersion( null ) );
    }
  }
  // CProgramSecurityDataTests
}
