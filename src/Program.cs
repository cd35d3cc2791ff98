/*
 * Validates one XML file against one XSD schema from the console and reports the outcome as text
 * and as the process exit code. Main gets the file names from GetArguments, builds reader settings
 * holding the schema and a validation callback, then reads the XML to its end so every node is
 * checked. The static fields resCode and exCode are shared: the callback and the catch block set
 * them, and Main prints them and exits with them once reading ends. GetArguments must run before
 * the settings are built, since it fixes both file names.
 */
using System;
using System.Xml;
using System.Xml.Schema;

namespace testXSD
{
    class Program
    {   
        /// <summary>
        /// Result text and exit code: 0 when nothing is reported, 200 after warnings only, 400
        /// after any error.
        /// </summary>
        private static string resCode = "Test OK!";
        private static int exCode = 0;
        private static string XMLfile = "Import_2019.xml";      //--/default значения, если файлы не заданы аргументами-!!!
        private static string XSDfile = "ReqImport.xsd";        //--/default значения, если файлы не заданы аргументами-!!!

        static void Main(string[] args)
        {
            Console.Title = "testXSD - validate XML-file by XSD-schema. Contact: www.contact.example";    // Перекрасим консоль красиво...
            Console.BackgroundColor = ConsoleColor.Blue;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.Clear();
            GetArguments(args);
            Console.WriteLine(" ");
            XmlReaderSettings settings = new XmlReaderSettings();
            // A file that is missing or can't be parsed, XML or schema, is reported as an error.
            try
            {
                settings.Schemas.Add(null, XSDfile);
                settings.ValidationType = ValidationType.Schema;
                // Without this flag, schema warnings never reach the handler, so the 200 result
                // could not occur.
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationEventHandler += new
                        ValidationEventHandler(booksSettingsValidationEventHandler);
                XmlReader booksReader = XmlReader.Create(XMLfile, settings);
                // The loop keeps nothing; reading each node is what drives validation.
                using (booksReader)
                    while (booksReader.Read()) ;
            }
            catch (Exception ex)
            {
                Console.Write("ERROR: ");
                Console.WriteLine(ex.Message);
                resCode = "Test error!"; exCode = 400;
            }
            Console.WriteLine(resCode);
            Console.ReadKey();
            Environment.ExitCode = exCode;
            Environment.Exit(Environment.ExitCode);
        }

        static void booksSettingsValidationEventHandler(object sender, 
                                      ValidationEventArgs e)
        {
            // With a handler attached, validation problems arrive here instead of being thrown, so
            // reading goes on and every problem is listed.
            if (e.Severity == XmlSeverityType.Warning)
            {
                Console.Write("WARNING: ");
                Console.WriteLine(e.Message);
                // A warning keeps the result of an earlier error.
                if (exCode != 400) { resCode = "Warning!"; exCode = 200; }
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                Console.Write("ERROR: ");
                Console.WriteLine(e.Message);
                resCode = "Test error!"; exCode = 400;
            }

        }

        static void GetArguments(string[] myargs)
        {
            // With no arguments the names are typed; an empty typed name, or none at end of input, keeps that slot's default.
            if(myargs == null || myargs.Length == 0)
            {
                Console.Write("Input XML-file name:");
                string typed = Console.ReadLine();
                if (!string.IsNullOrEmpty(typed)) { XMLfile = typed; };
                Console.Write("Input XSD-file name:");
                typed = Console.ReadLine();
                if (!string.IsNullOrEmpty(typed)) { XSDfile = typed; };

            }
            else
            {
                foreach (string argx in myargs)
                {
                    // Only the first two arguments are used; an empty one keeps that slot's
                    // default.
                    if (myargs[0].Length > 0) { XMLfile = myargs[0]; };
                    if (myargs.Length > 1 && myargs[1].Length > 0) { XSDfile = myargs[1]; };
                }
            }
            Console.WriteLine("Test : " + XMLfile + " by :" + XSDfile);
        }
    }
}
