// A stand-in for the NReco.Csv package, which the package registry here does not serve.
// It keeps the members the program calls and hands the parsing on to CsvHelper's CsvParser.
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace NReco.Csv
{
	public class CsvReader
	{
		CsvParser parser;

		public CsvReader(TextReader reader, string delimiter)
		{
			// Quotes inside an unquoted field are kept as they are instead of failing the record.
			CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture)
			{
				Delimiter = delimiter,
				BadDataFound = null,
			};
			parser = new CsvParser(reader, config);
		}

		public int FieldsCount
		{
			get { return parser.Count; }
		}

		public string this[int index]
		{
			get { return parser[index]; }
		}

		public bool Read()
		{
			return parser.Read();
		}
	}
}
