/*
 * Defines plain data records for meters, readings, routes, route order and operators, plus two
 * ways to turn them into text: XML serializers and compact '|'-delimited string serializers.
 * DataModelSerializers hands out one shared instance of each serializer, creating it on first
 * access. Each string serializer writes fields in a fixed order and reads them back by position.
 * It checks the token count first, then parses numbers and dates through Stringinizer with
 * invariant culture, so text written on one device parses the same on another. PDAConfiguration
 * holds key/value preferences parsed from "key:value" lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValvaTix.PDA.DataModel {
	/// <summary>
	/// 'Contador'
	/// </summary>
	public class Contador {

		public int fk_lecturaActual;

		public int NumContador;
		public string Direccion;
		public string Abonado;
		public int M3UltimaLectura;
		public DateTime FechaUltimaLectura;
		public int PrevConsumo;
		public int EstimadorMayor;
		public int EstimadorMenor;
		public string NumSerie;
		public int IndicadorConsBajo;
		public int IndicadorConsAlto;
		public bool Activo;
		    
		/// <summary>
		/// Leaves every field at its default (0, null, false, DateTime.MinValue). XmlSerializer and
		/// ContadorStringSerializer.FromStringDeserialize create instances through it and then set
		/// fields one by one.
		/// </summary>
		public Contador(){}
        
		/// Full constructor
		public Contador(
			int NumContador, 
			string Direccion,
			int M3UltimaLectura, 
			DateTime FechaUltimaLectura,
			int PrevConsumo, 
			int EstimadorMayor,
			int EstimadorMenor,
			int fk_lecturaActual,
			string Abonado,
			string NumSerie
			) {
			// IndicadorConsBajo, IndicadorConsAlto and Activo are not parameters, so they stay 0,
			// 0 and false until set separately.
			this.NumContador = NumContador;            
			this.Direccion = Direccion;                
			this.M3UltimaLectura = M3UltimaLectura;    
			this.FechaUltimaLectura = FechaUltimaLectura;
			this.PrevConsumo = PrevConsumo;            
			this.EstimadorMayor = EstimadorMayor;            
			this.EstimadorMenor = EstimadorMenor;            
			this.fk_lecturaActual = fk_lecturaActual;
			this.Abonado = Abonado;
			this.NumSerie = NumSerie;
		}

        /// <summary>
        /// Two meters are equal when every data field matches except fk_lecturaActual and Activo.
        /// Strings go through static object.Equals, so two nulls count as equal and a null never
        /// equals a non-null value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is Contador))
                return false;

            Contador c = obj as Contador;
            return c.NumContador == NumContador 
                && Equals(c.Direccion, Direccion)
                && Equals(c.Abonado, Abonado)
                && c.FechaUltimaLectura == FechaUltimaLectura 
                && c.M3UltimaLectura == M3UltimaLectura 
                && c.EstimadorMenor == EstimadorMenor
                && c.EstimadorMayor == EstimadorMayor
                && c.PrevConsumo == PrevConsumo
                && Equals(c.NumSerie, NumSerie)
                && c.IndicadorConsAlto == IndicadorConsAlto
                && c.IndicadorConsBajo == IndicadorConsBajo;
        }

        /// <summary>
        /// Hashes on NumContador alone, a field Equals also compares, so equal meters always share
        /// a hash. Meters that differ only in other fields land in the same bucket and are told
        /// apart by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return NumContador;
        }
        
	}

	/// <summary>
	/// 'LecturaActual'
	/// </summary>
	public class LecturaActual {
		public int M3Lectura;
		public DateTime FechaLectura;
		public int CodigoIncidencia;
		public string TextoIncidencia;
		public LecturaActual() { 
		}
		public LecturaActual(int M3Lectura, DateTime FechaLectura, int CodigoIncidencia, string TextoIncidencia) {
			this.M3Lectura = M3Lectura;            
			this.FechaLectura = FechaLectura;        
			this.CodigoIncidencia = CodigoIncidencia;
			this.TextoIncidencia = TextoIncidencia;  
		}
	}

	/// <summary>
	/// 'Operario'
	/// </summary>
	public class Operario {
		public string password;
		public string login;
		public string nombre;
		public Operario() { 
		}
		public Operario(string login, string nombre, string password){
			this.password = password;
			this.nombre = nombre;
			this.login = login;
		}
		
		/// <summary>
		/// Compares login, name and password with string ==, which is ordinal and treats two nulls
		/// as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
		    if( obj == null )
		        return false;
		        
		    Operario o = obj as Operario;
		    if( o == null )
		        return false;
		        
		    return o.login == login && o.nombre == nombre && o.password == password;
		}
		
		/// <summary>
		/// Uses only login, which Equals also compares; login must be non-null here or this throws
		/// NullReferenceException.
		/// </summary>
		public override int GetHashCode()
		{
		    return login.GetHashCode();
		}
	}

	/// <summary>
	/// 'OrdenRuta'
	/// </summary>
	public class OrdenRuta {
		public int orden;
		public int fk_Contador;
		public int fk_Ruta;
		
		/// <summary>
		/// Joins the meter and route ids, e.g. fk_Contador 12 and fk_Ruta 3 give "12|3"; orden is
		/// not part of the key.
		/// </summary>
		public string OrdenRutaKeyString { get { return "" + fk_Contador + "|" + fk_Ruta; } }
		
		public OrdenRuta() { 
		}
		
		public OrdenRuta(int orden, int fk_Contador, int fk_Ruta) 
		{
		    this.orden = orden;
		    this.fk_Contador = fk_Contador;
		    this.fk_Ruta = fk_Ruta;
		}

        /// <summary>
        /// Equal only when meter, route and position all match, so the same meter at two positions
        /// of one route gives two distinct entries.
        /// </summary>
        public override bool Equals(object obj)
        {
            if( obj == null )
		        return false;
		        
		    OrdenRuta or = obj as OrdenRuta;
		    if( or == null )
		        return false;
		        
		    return or.fk_Contador == fk_Contador && or.fk_Ruta == fk_Ruta && or.orden == orden;
        }

        /// <summary>
        /// Hashes the key string, which leaves out orden; entries that differ only in orden share a
        /// hash and are separated by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return OrdenRutaKeyString.GetHashCode();
        }
		
	}

	/// <summary>
	/// 'Ruta'
	/// </summary>
	public class Ruta {
		public int CodRuta;
		public string Nombre;
		
		public Ruta(){}
		public Ruta(int codRuta, string Nombre) {
			this.Nombre = Nombre;
			this.CodRuta = codRuta;
		}

        /// <summary>
        /// Requires both CodRuta and Nombre to match, with Nombre compared by ordinal string ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            if( obj == null )
		        return false;
		        
		    Ruta r = obj as Ruta;
		    if( r == null )
		        return false;
		        
		    return r.CodRuta == CodRuta && r.Nombre == Nombre;
        }

        /// <summary>
        /// Hashes on CodRuta alone, which Equals also checks, so equal routes share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return CodRuta;
        }
	}
	
	/// <summary>
	/// 'LecturaConIncidencia'
	/// </summary>
	public class LecturaConIncidencia {
		public int NumContador;
		public int M3;
		public DateTime Fecha;
		public int CodigoIncidencia;
		public string TextoIncidencia;
		
		public LecturaConIncidencia() { 
		}
		public LecturaConIncidencia(
			int NumContador, 
			int M3, 
			DateTime Fecha, 
			int CodigoIncidencia, 
			string TextoIncidencia) {
			this.NumContador = NumContador;            
			this.M3 = M3;                      
			this.Fecha = Fecha;                
			this.CodigoIncidencia = CodigoIncidencia;
			this.TextoIncidencia = TextoIncidencia;  
		}
	}

	/// <summary>
	/// Some wrapper class containing all the serializers to be used.
	/// </summary>
	public class DataModelSerializers
	{
		/// <summary>
		/// Each field caches one serializer. It stays null until the matching property below is
		/// first read, and that instance is then returned on every later read.
		/// </summary>
		private static XmlSerializer lecturaConIncidenciaSerializer;
		private static XmlSerializer contadorSerializer;
		private static XmlSerializer rutaSerializer;
		private static XmlSerializer ordenRutaSerializer;
		private static XmlSerializer operarioSerializer;

		/// <summary>
		/// Same lazy caching for the '|'-delimited serializers. The properties return the
		/// interface, so callers use ToStringSerialize and FromStringDeserialize without knowing
		/// the concrete class.
		/// </summary>
		private static IToStringSerializer contadorStringSerializer;
		private static IToStringSerializer lecturaStringSerializer;
		private static IToStringSerializer operarioStringSerializer;
		private static IToStringSerializer rutaStringSerializer;
		private static IToStringSerializer ordenRutaStringSerializer;
		private static IToStringSerializer pdaConfigurationSerializer;

		public static XmlSerializer LecturaConIncidenciaSerializer
		{
			get
			{
				if (lecturaConIncidenciaSerializer == null)
					lecturaConIncidenciaSerializer = new XmlSerializer(typeof(LecturaConIncidencia));
				return lecturaConIncidenciaSerializer;
			}
		}

		public static XmlSerializer ContadorSerializer
		{
			get
			{
				if (contadorSerializer == null)
					contadorSerializer = new XmlSerializer(typeof(Contador));
				return contadorSerializer;
			}
		}

		public static XmlSerializer RutaSerializer
		{
			get
			{
				if (rutaSerializer == null)
					rutaSerializer = new XmlSerializer(typeof(Ruta));
				return rutaSerializer;
			}
		}

		public static XmlSerializer OrdenRutaSerializer
		{
			get
			{
				if (ordenRutaSerializer == null)
					ordenRutaSerializer = new XmlSerializer(typeof(OrdenRuta));
				return ordenRutaSerializer;
			}
		}

		public static XmlSerializer OperarioSerializer
		{
			get
			{
				if (operarioSerializer == null)
					operarioSerializer = new XmlSerializer(typeof(Operario));
				return operarioSerializer;
			}
		}

		public static IToStringSerializer ContadorStringSerializer
        {
            get
            {
                if (contadorStringSerializer == null)
                    contadorStringSerializer = new ContadorStringSerializer();
                return contadorStringSerializer;
            }
        }
		
		public static IToStringSerializer LecturaStringSerializer
        {
            get
            {
                if (lecturaStringSerializer == null)
                    lecturaStringSerializer = new LecturaConIncidenciaStringSerializer();
                return lecturaStringSerializer;
            }
        }

		public static IToStringSerializer OperarioStringSerializer
        {
            get
            {
                if (operarioStringSerializer == null)
                    operarioStringSerializer = new OperarioStringSerializer();
                return operarioStringSerializer;
            }
        }

		public static IToStringSerializer RutaStringSerializer
        {
            get
            {
                if (rutaStringSerializer == null)
                    rutaStringSerializer = new RutaStringSerializer();
                return rutaStringSerializer;
            }
        }
				
		public static IToStringSerializer OrdenRutaStringSerializer
        {
            get
            {
                if (ordenRutaStringSerializer == null)
                    ordenRutaStringSerializer = new OrdenRutaStringSerializer();
                return ordenRutaStringSerializer;
            }
        }

		public static IToStringSerializer PDAConfigurationSerializer
        {
            get
            {
                if (pdaConfigurationSerializer == null)
                    pdaConfigurationSerializer = new PDAConfigurationStringSerializer();
                return pdaConfigurationSerializer;
            }
        }
	}


	/// <summary>
	/// helper for String (de)serialization of values
	/// </summary>
	internal class Stringinizer
	{
		/// <summary>
		/// Invariant culture keeps number text independent of device settings, e.g. 1234 is written
		/// "1234" with no group separator and 1.5 as "1.5" rather than "1,5".
		/// </summary>
		private static System.Globalization.NumberFormatInfo numberFP = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
		private static System.IFormatProvider NumberFP
		{
			get
			{
				if (numberFP == null)
				{
					numberFP = (System.Globalization.NumberFormatInfo)System.Globalization
						.CultureInfo.InvariantCulture.NumberFormat.Clone();
					numberFP.NumberDecimalDigits = 5;
				}
				return numberFP;
			}
		}

		/// <summary>
		/// With the invariant format, DateTime.ToString writes month/day/year and the time to the
		/// second, so any fraction of a second is not kept in the text.
		/// </summary>
		private static System.Globalization.DateTimeFormatInfo dateFP = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat;
		private static System.IFormatProvider DateFP
		{
			get
            {
                if (dateFP == null)
                {
                    dateFP = (System.Globalization.DateTimeFormatInfo)System.Globalization
                        .CultureInfo.InvariantCulture.DateTimeFormat.Clone();
                }
				return dateFP;
            }
		}
		
		public static string XToString(int n)        {    return n.ToString(NumberFP);        }
		public static string XToString(float f)      {    return f.ToString(NumberFP);        }
		public static string XToString(double d)     {    return d.ToString(NumberFP); }
		public static string XToString(DateTime d)   {    return d.ToString(DateFP);        }
		/// <summary>
		/// bool.ToString gives "True" or "False"; bool.Parse below accepts either in any letter
		/// case and throws FormatException for anything else.
		/// </summary>
		public static string XToString(bool b)       {    return b.ToString();        }
		/// <summary>
		/// These parsers throw FormatException for malformed text and ArgumentNullException for
		/// null; the deserializers below let such exceptions propagate.
		/// </summary>
		public static int IntFromString(string s)    {    return int.Parse(s, NumberFP); }
		public static float FloatFromString(string s){    return float.Parse(s, NumberFP); }
		public static double DoubleFromString(string s){    return double.Parse(s, NumberFP); }
		public static DateTime DateFromString(string s){    return DateTime.Parse(s, DateFP); }
		public static bool BoolFromString(string s)  {    return bool.Parse(s); }

	}
	
	/// <summary>
	/// String serializer for type Contador
	/// </summary>
	public class ContadorStringSerializer : IToStringSerializer
	{
		
		/// <summary>
		/// Writes 13 fields in the numbered order below, and FromStringDeserialize reads the same
		/// positions back, so the two must change together. A null string field is written as
		/// nothing and comes back as an empty string. A '|' inside Abonado, Direccion or NumSerie
		/// adds a token, so FromStringDeserialize rejects the text.
		/// </summary>
		public string ToStringSerialize(object t)
		{
			// Throws InvalidCastException for anything other than a Contador; a null argument
			// passes the cast and then fails when the first field is read.
			Contador c = (Contador) t;
			string str = string.Empty;
			//0
			str += c.Abonado;
			//1
			str += "|" + c.Direccion;
			//2
			str += "|" + Stringinizer.XToString(c.FechaUltimaLectura);
			//3
			str += "|" + Stringinizer.XToString(c.fk_lecturaActual);
			//4
			str += "|" + Stringinizer.XToString(c.M3UltimaLectura);
			//5
			str += "|" + Stringinizer.XToString(c.EstimadorMayor);
			//6
			str += "|" + Stringinizer.XToString(c.EstimadorMenor);
			//7
			str += "|" + Stringinizer.XToString(c.PrevConsumo);
			//8
			str += "|" + Stringinizer.XToString(c.NumContador);
			//9
			str += "|" + c.NumSerie;
			//10
			str += "|" + Stringinizer.XToString(c.IndicadorConsAlto);
			//11
			str += "|" + Stringinizer.XToString(c.IndicadorConsBajo);
			//12
			str += "|" + Stringinizer.XToString(c.Activo);

            return str;
		}

		/// <summary>
		/// deserializes a Contador.
		/// </summary>
		public object FromStringDeserialize(string str)
		{
			// Splits on every '|'. A valid record has twelve separators and so 13 tokens; a stray
			// '|' in a text field gives 14, which the count check rejects.
			string[] tokens = str.Split(new char[]{'|'});
			if( tokens.Length != 13 )
				throw new ArgumentException("Given string does not contain a contador serialization");

			// Unlike the full constructor, this path also restores IndicadorConsAlto,
			// IndicadorConsBajo and Activo.
			Contador c = new Contador();
			//0, 1
			c.Abonado = tokens[ 0 ];
			c.Direccion = tokens[ 1 ];
			//2
			c.FechaUltimaLectura = Stringinizer.DateFromString( tokens[ 2 ] );
			//3
			c.fk_lecturaActual = Stringinizer.IntFromString( tokens[ 3 ] );
			//4
			c.M3UltimaLectura = Stringinizer.IntFromString( tokens[ 4 ] );
			//5
			c.EstimadorMayor = Stringinizer.IntFromString( tokens[ 5 ] );
			//6
			c.EstimadorMenor = Stringinizer.IntFromString( tokens[ 6 ] );
			//7
			c.PrevConsumo = Stringinizer.IntFromString( tokens[ 7 ] );
			//8
			c.NumContador = Stringinizer.IntFromString( tokens[ 8 ] );
			//9
			c.NumSerie = tokens[ 9 ]; 
			//10
			c.IndicadorConsAlto = Stringinizer.IntFromString( tokens[ 10 ] );
			//11
			c.IndicadorConsBajo = Stringinizer.IntFromString( tokens[ 11 ] );
			//12
			c.Activo = Stringinizer.BoolFromString( tokens[ 12 ] );
			
			return c;
		}
	}

	/// <summary>
	/// module to (de)serialize a LecturaConIncidencia
	/// </summary>
	public class LecturaConIncidenciaStringSerializer : IToStringSerializer
	{
		/// <summary>
		/// Field order is incident code, date, cubic metres, meter number, text. The free text goes
		/// last so that the limited split in FromStringDeserialize can keep it whole.
		/// </summary>
		public string ToStringSerialize(object o)
		{
			LecturaConIncidencia l = (LecturaConIncidencia) o;
			string s = string.Empty;
			s += Stringinizer.XToString( l.CodigoIncidencia );
			s += "|" + Stringinizer.XToString( l.Fecha );
			s += "|" + Stringinizer.XToString( l.M3 );
			s += "|" + Stringinizer.XToString( l.NumContador );
			s += "|" + l.TextoIncidencia;
			return s;
		}
		
		public object FromStringDeserialize(string str)
		{
			// The incidence text is the last field, so it keeps any '|' it holds.
			string[] tokens = str.Split( new char[]{'|' }, 5 );
			// With a limit of 5 the split never returns more than five pieces, so this check fails
			// only when there are fewer than four separators. For example, "7|d|120|4501|a|b",
			// where d is the written date, yields the text "a|b".
			if( tokens.Length != 5 )
				throw new ArgumentException("Given string does not contain a LecturaConIncidencia serialization");
			
			LecturaConIncidencia lci = new LecturaConIncidencia();
			lci.CodigoIncidencia = Stringinizer.IntFromString( tokens[ 0 ] );
			lci.Fecha = Stringinizer.DateFromString( tokens[ 1 ] );
			lci.M3 = Stringinizer.IntFromString( tokens[ 2 ]  );
			lci.NumContador = Stringinizer.IntFromString( tokens[ 3 ] );
			lci.TextoIncidencia = tokens[ 4 ];
			return lci;
		}
	}
    
    /// <summary>
	/// module to (de)serialize an Operario
	/// </summary>
	public class OperarioStringSerializer : IToStringSerializer
	{
		/// <summary>
		/// Writes login, password and name in that order, which differs from the constructor's
		/// (login, nombre, password) order; FromStringDeserialize reads the same order back, and
		/// the password goes into the text as given.
		/// </summary>
		public string ToStringSerialize(object o)
		{
			Operario op = (Operario) o;
			string s = string.Empty;
			s += op.login;
			s += "|" + op.password;
			s += "|" + op.nombre;
			return s;
		}
		
		public object FromStringDeserialize(string str)
		{
			// Any '|' inside the login, password or name yields more than 3 tokens, so the text is
			// rejected.
			string[] tokens = str.Split( new char[]{'|' } );
			if( tokens.Length != 3 )
				throw new ArgumentException("Given string does not contain an Operario serialization");
			
			Operario o = new Operario();
			o.login = tokens[ 0 ];
			o.password = tokens[ 1 ];
			o.nombre = tokens[ 2 ];
			return o;
		}
	}
    
    /// <summary>
	/// module to (de)serialize a Ruta
	/// </summary>
	public class RutaStringSerializer : IToStringSerializer
	{
		/// <summary>
		/// Writes the route code, then the name, e.g. code 4 named X gives "4|X".
		/// </summary>
		public string ToStringSerialize(object o)
		{
			Ruta r = (Ruta) o;
			string s = string.Empty;
			s += Stringinizer.XToString( r.CodRuta );
			s += "|" + r.Nombre ;			
			return s;
		}
		
		public object FromStringDeserialize(string str)
		{
		    string[] tokens = str.Split( new char[]{'|' } );
			// A name containing '|' splits into more than two tokens and is rejected.
			if( tokens.Length != 2 )
				throw new ArgumentException("Given string does not contain a Ruta serialization");
			
			Ruta r = new Ruta();
			r.CodRuta = Stringinizer.IntFromString( tokens[ 0 ] );
			r.Nombre = tokens[ 1 ];
			return r;
		}
	}
	
	/// <summary>
	/// module to (de)serialize an OrdenRuta
	/// </summary>
	public class OrdenRutaStringSerializer : IToStringSerializer
	{
		/// <summary>
		/// Writes the meter id, the route id, then the position, e.g. "12|3|5" for meter 12 at
		/// position 5 of route 3. This order differs from the constructor's (orden, fk_Contador,
		/// fk_Ruta).
		/// </summary>
		public string ToStringSerialize(object o)
		{
			OrdenRuta or = (OrdenRuta) o;
			string s = string.Empty;
			s += Stringinizer.XToString( or.fk_Contador );
			s += "|" + Stringinizer.XToString( or.fk_Ruta );
			s += "|" + Stringinizer.XToString( or.orden) ;			
			return s;
		}
		
		public object FromStringDeserialize(string str)
		{
		    string[] tokens = str.Split( new char[]{'|' } );
			if( tokens.Length != 3 )
				throw new ArgumentException("Given string does not contain an OrdenRuta serialization");
			
			OrdenRuta o = new OrdenRuta();
			// Tokens are read by position, so token 0 is the meter id, not orden.
			o.fk_Contador = Stringinizer.IntFromString( tokens[ 0 ] );
			o.fk_Ruta = Stringinizer.IntFromString( tokens[ 1 ] );
			o.orden = Stringinizer.IntFromString( tokens[ 2 ] );
			return o;
		}
	}

    /// <summary>
    /// Configuration of the PDA.
    /// 
    /// It stores all the preferences in a hashtable instead of 
    /// many fields.
    /// </summary>
    public class PDAConfiguration
    {
        /// <summary>
        /// Both hold ':'; SplitDelimiter is the array form that string.Split takes.
        /// </summary>
        public static char[] SplitDelimiter = new char[] { ':' };
        public static char Delimiter = ':';

        /// <summary>
        /// Maps trimmed preference names to trimmed string values. The field is public, so callers
        /// read and add entries directly.
        /// </summary>
        public Hashtable Preferences;

        public PDAConfiguration()
        {
            Preferences = new Hashtable();
        }

        /// <summary>
        /// Each element must be a string, or the foreach cast throws InvalidCastException. Null and
        /// empty entries are skipped, as are entries with no ':'. A repeated key makes
        /// Hashtable.Add throw ArgumentException, which aborts the constructor.
        /// </summary>
        public PDAConfiguration(ICollection preferences)
        {
            Preferences = new Hashtable();

            foreach (string s in preferences)
            {
                if (s == null || s.Length <= 0)
                    continue;

                // Split at the first delimiter only, so a value may itself hold one.
                string[] preferenceKeyValue = s.Split(SplitDelimiter, 2);
                // Example: " mode : a:b " splits into " mode " and " a:b ", stored as key "mode"
                // with value "a:b".
                if (preferenceKeyValue != null && preferenceKeyValue.Length == 2)
                    Preferences.Add(preferenceKeyValue[0].Trim(), preferenceKeyValue[1].Trim());
            }
        }

    }

}
