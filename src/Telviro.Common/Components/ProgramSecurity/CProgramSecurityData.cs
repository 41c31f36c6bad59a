using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Telviro.Common.Base.CoreUtils;

namespace Telviro.Common.Components.ProgramSecurity
{
  // ****************************************
  // **                                    **
  // ** CProgramSecurityData :: DATA       **
  // **                                    **
  // ****************************************

  /// <summary>
  /// Klasa przechowuje informacje wykorzystywane przez lokalny mechanizm zarządzania licencjami.
  /// </summary>
  [SuppressMessage( "Microsoft.Naming", "CA1707" )]
  public class CProgramSecurityData
  {
    /// <summary>
    /// Domyślna nazwa pliku z informacjami o występowanie licencji.
    /// </summary>
    public const string def_sDefaultLicenceFile = "Licence.sec";
    /// <summary>
    /// Domyślna nazwa pliku z aktywowaną wersją weryfikacji licencji.
    /// </summary>
    public const string def_sDefaultRegisterFile = "Reg.sec";
    /// <summary>
    /// Domyślna zewnętrzna ścieżka danych.
    /// </summary>
    public const string def_sDefaultLicencePath = "..\\Licence";
    /// <summary>
    /// Czy możliwe jest uruchomienie programu w ograniczonym zakresie?
    /// </summary>
    private const bool def_bAllowLimitedRunning = false;
    /// <summary>
    /// Nazwa programu.
    /// </summary>
    private readonly string m_sProgramName;
    /// <summary>
    /// Nazwa pliku z informacjami o występowaniu licencji.
    /// </summary>
    private string m_sLicenceFile = null;
    /// <summary>
    /// Nazwa pliku z aktywowanymi licencjami w systemie.
    /// </summary>
    private string m_sRegisterFile = null;
    /// <summary>
    /// Ścieżka do danych zewnętrznych.
    /// </summary>
    private string m_sLicencePath = null;
    /// <summary>
    /// Zbiór systemowych identyfikatorów licencji.
    /// </summary>
    private readonly int[] m_narrProgramCodes = null;
    /// <summary>
    /// Wersja bieżąca programu.
    /// </summary>
    private int[] m_narrProgramVersion = null;
    /// <summary>
    /// Wszystkie niezbędne dane oraz ich walidacja.
    /// </summary>
    private CProgramSecurityData
    (
      string i_sProgramName,
      string i_sLicenceFile,
      string i_sRegisterFile,
      string i_sLicencePath,
      int[] i_narrProgramVersion
    )
    {
      // parametry musi podać użytkownik
      CUfxAssert.StringNotEmpty( i_sProgramName );
      this.m_sProgramName = i_sProgramName;
      // pozostałe mogą być NULL
      this.m_sLicenceFile = GetStringOrDefault( i_sLicenceFile, def_sDefaultLicenceFile );
      // Both file names go through the same rule: null gives the default, empty throws.
      this.m_sRegisterFile = GetStringOrDefault( i_sRegisterFile, def_sDefaultRegisterFile );
      string sLicencePath = GetStringOrDefault( i_sLicencePath, def_sDefaultLicencePath );
      CUfxAssert.StringNotEmpty( sLicencePath );
      // Trimming runs after the emptiness check. A path like "C:\Lic\\" becomes "C:\Lic", and a
      // path made only of backslashes passes and ends up empty.
      this.m_sLicencePath = sLicencePath.TrimEnd( '\\' );
      if ( i_narrProgramVersion != null )
      {
        // Only the length is checked. Negative parts are accepted. The caller's array reference is
        // stored, so later changes to it also change this version.
        CUfxAssert.Assert( i_narrProgramVersion.Length == 4, "Błędny rozmiar tablicy z wersją programu, Length({0})", i_narrProgramVersion.Length );
        this.m_narrProgramVersion = i_narrProgramVersion;
      }
      else
        this.m_narrProgramVersion = Ctor_GetDefaultProgramVersion();
    }
    /// <summary>
    /// Wszystkie niezbędne dane oraz ich walidacja.
    /// </summary>
    public CProgramSecurityData
    (
      string i_sProgramName,
      string i_sLicenceFile,
      string i_sRegisterFile,
      string i_sLicencePath,
      int[] i_narrProgramCodes,
      int[] i_narrProgramVersion
    ) : this
    (
      i_sProgramName,
      i_sLicenceFile,
      i_sRegisterFile,
      i_sLicencePath,
      i_narrProgramVersion
    )
    {
      // niektóre musi podać użytkownik
      CUfxAssert.IsNotNull( i_narrProgramCodes );
      // This runs after the chained constructor, so errors in the name, files, path or version are
      // raised before a null code list. Elements are not checked, and an empty array is accepted.
      this.m_narrProgramCodes = i_narrProgramCodes;
    }
    /// <summary>
    /// Wszystkie niezbędne dane oraz ich walidacja.
    /// </summary>
    public CProgramSecurityData
    (
      string i_sProgramName,
      string i_sLicenceFile,
      string i_sRegisterFile,
      string i_sLicencePath,
      int i_nProgramCode,
      int[] i_narrProgramVersion
    ) : this
    (
      i_sProgramName,
      i_sLicenceFile,
      i_sRegisterFile,
      i_sLicencePath,
      i_narrProgramVersion
    )
    {
      // niektóre musi podać użytkownik
      CUfxAssert.IsNotNegative( i_nProgramCode );
      // The single code is wrapped in a one-element array, so p_narrProgramCodes has the same
      // shape for both overloads. Zero is accepted.
      this.m_narrProgramCodes = new int[ 1 ] { i_nProgramCode };
    }
    /// <summary>
    /// Domyślnie licencje oparte są o bieżącą wersję programu.
    /// </summary>
    public CProgramSecurityData( string i_sProgramName, int[] i_narrProgramCodes )
      : this( i_sProgramName, null, null, null, i_narrProgramCodes, null ) // wersja = null (default)
    {
    }
    /// <summary>
    /// Domyślnie licencje oparte są o bieżącą wersję programu.
    /// </summary>
    public CProgramSecurityData( string i_sProgramName, int i_nProgramCode )
      : this( i_sProgramName, null, null, null, i_nProgramCode, null ) // wersja = null (default)
    {
    }
    /// <summary>
    /// Aktualizacja informacji o występowaniu licencji bez walidacji.
    /// </summary>
    public void ChangeDiskParams( string i_sLicenceFile, string i_sRegisterFile, string i_sLicencePath )
    {
      // pozostałe mogą być NULL
      this.m_sLicenceFile = GetStringOrDefault( i_sLicenceFile, def_sDefaultLicenceFile );
      this.m_sRegisterFile = GetStringOrDefault( i_sRegisterFile, def_sDefaultRegisterFile );
      string sLicencePath = GetStringOrDefault( i_sLicencePath, def_sDefaultLicencePath );
      CUfxAssert.StringNotEmpty( sLicencePath );
      // The same trimming applies as in the constructor, so paths set either way join to file
      // names identically.
      this.m_sLicencePath = sLicencePath.TrimEnd( '\\' );
    }
    /// <summary>
    /// Możliwe wykorzystanie programu bez licencji w trybie ograniczonym?
    /// </summary>
    public bool p_bAllowLimitedRunning
    {
      // Always false, because it returns a constant and no member changes it.
      get { return def_bAllowLimitedRunning; }
    }
    /// <summary>
    /// Nazwa programu.
    /// </summary>
    public string p_sProgramName
    {
      get { return this.m_sProgramName; }
    }
    /// <summary>
    /// Lokalizacja pliku z informacjami o koniecznych licencjach w systemie.
    /// </summary>
    public string p_sLicencePathFile
    {
      // With defaults, "..\Licence" and "Licence.sec" give "..\Licence\Licence.sec", relative to
      // the working directory.
      get { return this.GetPathFile( this.m_sLicenceFile ); }
    }
    /// <summary>
    /// Plik z aktywowanymi licencjami w systemie.
    /// </summary>
    public string p_sRegisterPathFile
    {
      get { return this.GetPathFile( this.m_sRegisterFile ); }
    }
    /// <summary>
    /// Kody licencji.
    /// </summary>
    public int[] p_narrProgramCodes
    {
      get { return this.m_narrProgramCodes; }
    }
    /// <summary>
    /// Wersja bieżąca programu.<br/>
    /// Zawiera wszystkie cztery składowe.
    /// </summary>
    public int[] p_narrProgramVersion
    {
      // The same array instance is returned each time, so changes made through it are seen by this
      // object.
      get { return this.m_narrProgramVersion; }
    }
    /// <summary>
    /// Zmiana wersji programu - przyda się przy inicjalizacji przez aplikację głównej.
    /// </summary>
    public void ChangeProgramVersion( int[] i_narrProgramVersion )
    {
      CUfxAssert.IsNotNull( i_narrProgramVersion );
      if ( i_narrProgramVersion != null )
      {
        // The same four-part rule as in the constructor applies, so a replaced version keeps the
        // shape p_narrProgramVersion promises.
        CUfxAssert.Assert( i_narrProgramVersion.Length == 4, "Błędny rozmiar tablicy z wersją programu, Length({0})", i_narrProgramVersion.Length );
        this.m_narrProgramVersion = i_narrProgramVersion;
      }
    }
    /// <summary>
    /// Pobieranie wersji programu.<br/>
    /// Zawiera wszystkie cztery składowe.
    /// </summary>
    private static int[] Ctor_GetDefaultProgramVersion()
    {
      // pobierz z aplikacji głównej
      Assembly oAssembly = Assembly.GetEntryAssembly(); // bieżąca aplikacja
      AssemblyName oAssemblyName = oAssembly.GetName();
      // Build and Revision are taken as they are, so the result always has four parts, matching
      // what the constructor demands of a supplied version.
      System.Version oVersion = oAssemblyName.Version;
      // wersja bieżąca
      return new int[ 4 ]
      {
        oVersion.Major,
        oVersion.Minor,
        oVersion.Build,
        oVersion.Revision
      };
    }
    /// <summary>
    /// String z argumentu lub jeżeli jest pusty to domyślny.
    /// </summary>
    private static string GetStringOrDefault( string i_sValue, string i_sDefault )
    {
      // Only null falls back to the default. An empty string throws instead of being replaced.
      if ( i_sValue != null )
      {
        CUfxAssert.StringNotEmpty( i_sValue );
        return i_sValue;
      }  
      else // ( i_sValue == null )
      {
        // The defaults passed in are non-empty constants, so this check passes for them.
        CUfxAssert.StringNotEmpty( i_sDefault );
        return i_sDefault;
      }
    }
    /// <summary>
    /// Ścieżka pliku z uwzględnieniem ścieżki data.
    /// </summary>
    private string GetPathFile( string i_sFileName )
    {
      // The path is joined with one backslash. Trailing backslashes were trimmed on assignment, so
      // none is doubled.
      if( m_sLicencePath == null )
        return i_sFileName;
      //
      return string.Format( "{0}\\{1}", this.m_sLicencePath, i_sFileName );
    }
  }
  // CProgramSecurityData
}
