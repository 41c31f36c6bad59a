using System;

namespace Telviro.Common.Base.CoreUtils
{
  // ****************************************
  // **                                    **
  // ** CUfxAssert :: UTILS                **
  // **                                    **
  // ****************************************

  /// <summary>
  /// Klasa sprawdza warunki i odrzuca błędne dane wyjątkiem ArgumentException.
  /// </summary>
  public static class CUfxAssert
  {
    /// <summary>
    /// Napis nie może być NULL ani pusty.
    /// </summary>
    public static void StringNotEmpty( string i_sValue )
    {
      // Null and "" are both refused with the same ArgumentException, not ArgumentNullException.
      // Callers catch that one type.
      if ( string.IsNullOrEmpty( i_sValue ) )
        throw new ArgumentException( "Napis nie może być pusty." );
    }
    /// <summary>
    /// Warunek musi być spełniony, inaczej komunikat z uzupełnionymi argumentami.
    /// </summary>
    public static void Assert( bool i_bCondition, string i_sFormat, params object[] i_oarrArgs )
    {
      // The message is formatted only when the condition fails, so a passing check costs no
      // formatting.
      if ( !i_bCondition )
        throw new ArgumentException( string.Format( i_sFormat, i_oarrArgs ) );
    }
    /// <summary>
    /// Obiekt nie może być NULL.
    /// </summary>
    public static void IsNotNull( object i_oValue )
    {
      if ( i_oValue == null )
        throw new ArgumentException( "Obiekt nie może być NULL." );
    }
    /// <summary>
    /// Liczba nie może być ujemna.
    /// </summary>
    public static void IsNotNegative( int i_nValue )
    {
      // Zero passes. Only values below zero throw.
      if ( i_nValue < 0 )
        throw new ArgumentException( string.Format( "Liczba nie może być ujemna: {0}.", i_nValue ) );
    }
  }
  // CUfxAssert
}
