/*
 * Turns a text file of IEC 61131 variable declarations into HMI tag tables. WagoTags.LoadExpFile
 * strips comments, parses each declaration that carries an "AT %" address into a Tag, and keeps
 * the tags in a TagList. Each export method then asks every Tag for its Modbus offset under the
 * current PlcFamily and skips any tag that returns -1. ExportEsaCrew also runs EsaTagConverter to
 * get type, data-area and address strings for an Excel workbook, and ExportProfaceCSV builds CSV
 * symbol rows. PlcFamily must be set before exporting because every offset depends on it, and a
 * file must be loaded first or the outputs hold only headers.
 */
using System;
using System.IO;
using OfficeOpenXml;


namespace WagoTagsExport
{
	/// <summary>
	/// One declared variable: its name, its IEC type text, its IEC address text such as "%QX2.3",
	/// and its element count.
	/// </summary>
	class Tag
	{
		protected string _name;
		protected string _varType;
		protected string _IecAddr;
		/// <summary>
		/// Array element count taken from the declaration. It is 1 for scalars, and Parse
		/// overwrites it for arrays.
		/// </summary>
		protected int    _Quantity;
		
		public string Name { get { return _name; } set { _name = value; }  }
		public string Type { get { return _varType; } set { _varType = value; } }
		public string IecAddr { get { return _IecAddr; } set { _IecAddr = value; } }
		public int Quantity { get { return _Quantity; } set { _Quantity = value; } }
		
		/// <summary>
		/// Returns the character right after '%' ('I', 'Q' or 'M' for the addresses handled below),
		/// or a space when the address has no '%'. For example, "%MW3" gives 'M'.
		/// </summary>
		public char MemoryArea
		{ get
		  {
		  	char dataArea = ' ';
		    int AreaIndex = _IecAddr.IndexOf("%");
		    if (AreaIndex != -1)
		    {
		      dataArea = IecAddr[AreaIndex + 1];
		    }
		    return dataArea;
		  }
		}
		
		public Tag(string Name,string Type, string IecAddr)
		{
			_name = Name;
			_varType = Type;
			_IecAddr = IecAddr;
			_Quantity = 1;
		}
		
		/* Returns true if the tag is a digital tag*/
		public bool IsDiscrete()
		{
			// Any 'X' in the address counts as a bit address, as in "%IX0.1".
			return (_IecAddr.IndexOf("X") != -1);
		}
		
		/// <summary>
		/// True only when the address converts and its Modbus class matches the area's direction.
		/// On G2, "%QX300.0" maps into the input-coil range (DigitalIn), so it returns false even
		/// though the area is 'Q'.
		/// </summary>
		public bool IsIOAdress(WagoPlcType PlcType)
		{
			// The initial value is only a placeholder, because GetModbusOffset sets the type
			// whenever it returns an offset.
			IOType ioType = IOType.DigitalOut;
			if (GetModbusOffset(PlcType, ref ioType) == -1) return false;
			if (MemoryArea == 'I') return (ioType == IOType.DigitalIn) || (ioType == IOType.AnalogIn);
			if (MemoryArea == 'Q') return (ioType == IOType.DigitalOut) || (ioType == IOType.AnalogOut);
			return false;
		}
		
		/*Returns the modbus equivalent address of a tag. -1 if the
		 * tag can't be converted to address.*/
		public int GetModbusOffset(WagoPlcType PlcType, ref IOType IoType)
		{
		  // Splits the address into area character, size character and number, turns the number
		  // into a 16-bit word index (BaseOffset) plus a bit index, and then maps that index into
		  // the Modbus space of the chosen PLC family. It returns -1 when there is no '%' or the
		  // area or family is not handled. The caller's IoType is set only on the paths that
		  // assign an offset. Convert.ToInt16 throws when the number text is not numeric or does
		  // not fit.
		  int ModbusOffset = -1;
		  char Area,Type;
		  int AreaIndex;
		  int BaseOffset = 0;
		  int BitOffset = 0;
		  string address;
		  bool discrete = false;
		  
		  AreaIndex = _IecAddr.IndexOf("%");
		  if (AreaIndex == -1) return -1;
		  
		  // The address must hold at least two characters after '%', or the indexing throws.
		  Area = IecAddr[AreaIndex + 1];
		  Type = IecAddr[AreaIndex + 2];
		  
		  address = _IecAddr.Substring(AreaIndex + 3);
		  
		  // Word index by size. "%MX5.3" gives word 5 and bit 3, "%IB7" gives 7/2 = 3 (integer
		  // division), "%MW4" gives 4, and "%MD4" gives 8 because each double word spans two
		  // words. Any other size character leaves BaseOffset at 0.
		  switch(Type)
		  {
		  	case 'X':
		  			discrete = true;
		  			// For bit addresses the text must contain a '.'. The part before it is the
		  			// word index and the part after it is the bit index.
		  			AreaIndex = address.IndexOf(".");
		  			BitOffset = Convert.ToInt16(address.Substring(AreaIndex + 1));
		  			address = address.Substring(0,AreaIndex);
		  			BaseOffset = Convert.ToInt16(address);
		  			break;
		  	case 'B':
		  			BaseOffset = Convert.ToInt16(address) / 2;
		  			break;
		  	case 'W':
		  			BaseOffset = Convert.ToInt16(address);
		  			break;
		  	case 'D':
		  			BaseOffset = Convert.ToInt16(address) * 2;
		  			break;
		  }
		  
		  switch(PlcType)
		  {
		  	case WagoPlcType.G2:
		  						switch(Area)
		  										{
		  										  case 'Q':
		  										  			if (discrete)
		  										  			{
		  										  				if (BaseOffset < 256)
		  										  				{
		  										  					// Each word holds 16 coils. For example, "%QX2.3"
		  										  					// gives 2*16 + 3 + 512 = 547, typed DigitalOut.
		  										  					ModbusOffset = BaseOffset * 16 + BitOffset + 512;
		  										  					IoType = IOType.DigitalOut;
		  										  				}
		  										  				else
		  										  				{
		  										  			    	// For example, "%QX300.0" gives (300-256)*16 + 0 +
		  										  			    	// 4096 = 4800, typed DigitalIn.
		  										  			    	ModbusOffset = (BaseOffset - 256) * 16 + BitOffset + 4096;
		  										  			    	IoType = IOType.DigitalIn;
		  										  				}	
		  										  			}
		  										  			else
		  										  			{
		  										  			   if (BaseOffset < 256)
		  										  			   {
		  										  			  	ModbusOffset = BaseOffset + 512;
		  										  			  	IoType = IOType.AnalogOut;
		  										  			   }
		  										  			   else 
		  										  			   {
		  										  				ModbusOffset = BaseOffset - 256  + 256;
		  										  				IoType = IOType.AnalogIn;
		  										  			   }
		  										  			}
		  										  			break;
		  										  case 'I':
		  										  			if (discrete)
		  										  			{
		  										  				if (BaseOffset < 256)
		  										  				{
		  										  					// For example, "%IX1.4" gives 1*16 + 4 = 20.
		  										  					ModbusOffset = BaseOffset * 16 + BitOffset;
		  										  					IoType = IOType.DigitalIn;
		  										  				}
		  										  				else
		  										  				{
		  										  					ModbusOffset = (BaseOffset - 256) * 16 + BitOffset + 8192;
		  										  					IoType = IOType.DigitalOut;
		  										  				}
		  										  			}
		  										  			else
		  										  			{
		  										  				if (BaseOffset < 256)
		  										  				{
		  										  					ModbusOffset = BaseOffset;
		  										  					IoType = IOType.AnalogIn;
		  										  				}
		  										  				else 
		  										  				{
		  										  					ModbusOffset = BaseOffset - 256 + 768;
		  										  					IoType = IOType.AnalogOut;
		  										  				}
		  										  			}
		  										  			break;
		  										  case 'M':
		  										  			if (discrete)
		  										  			{
		  										  				// For example, "%MX2.1" gives 2*16 + 1 + 12288 =
		  										  				// 12321, and "%MW10" on the else branch gives 10 +
		  										  				// 12288 = 12298.
		  										  				ModbusOffset = BaseOffset * 16 + BitOffset + 12288;
		  										  				IoType = IOType.DigitalOut;
		  										  			}
		  										  			else
		  										  			{
		  										  				ModbusOffset = BaseOffset + 12288;
		  										  				IoType = IOType.AnalogOut;
		  										  			}
		  										  			break;
		  				  						}
		  										break;
		  	// PFC mapping: only word indexes inside each range get an offset, and anything outside
		  	// leaves -1. For example, "%IX1001.2" gives (1001-1000)*16 + 2 = 18.
		  	case WagoPlcType.PFC:
		  							switch (Area)
		  										{
		  						              case 'Q':
		  										  			if (discrete)
		  										  			{
		  					              if ((BaseOffset >= 1000) && (BaseOffset <= 1383))
		  						            	ModbusOffset = (BaseOffset - 1000) * 16 + BitOffset + 6144;
		  											IoType = IOType.DigitalIn;
		  										  			}
		  										  			else
		  										  			{
		  						              if ((BaseOffset >= 1000) && (BaseOffset <= 1999))
		  						            	ModbusOffset = BaseOffset - 1000 + 1000;
		  											IoType = IOType.AnalogIn;
		  										  			}
		  						              break;
		  						              
		  										  case 'I':
		  										  			if (discrete)
		  										  			{
		  					              if ((BaseOffset >= 1000) && (BaseOffset <= 1383))
		  						            	ModbusOffset = (BaseOffset - 1000) * 16 + BitOffset;
		  						            			IoType = IOType.DigitalOut;
		  										  			}
		  										  			else
		  										  			{
		  					              if ((BaseOffset >= 1000) && (BaseOffset <= 1999))
		  						            	ModbusOffset = BaseOffset - 1000;
		  						            			IoType = IOType.AnalogOut;
		  										  			}
		  					              break;
		  					              
		  										  case 'M':
		  										  			if (discrete)
		  										  			{
		  					              if ((BaseOffset >= 0) && (BaseOffset <= 3327))
		  						            	ModbusOffset = BaseOffset * 16 + BitOffset + 12288;
		  						            			IoType = IOType.DigitalOut;
		  										  			}
		  										  			else
		  										  			{
		  					              if ((BaseOffset >= 0) && (BaseOffset <= 1383))
		  						            	ModbusOffset = BaseOffset + 12288;
		  						            			IoType = IOType.AnalogOut;
		  										  			}
		  					              break;
		  					}
		   					            	break;
		  }
		  // The result is -1 unless one of the branches above assigned an offset.
		  return ModbusOffset;
		}
	}
	
	
	/// <summary>
	/// Works out the HMI strings for one tag at a time. The same instance is reused, so read its
	/// properties right after each Convert call.
	/// </summary>
	class EsaTagConverter
	{
		
		private		string _tagType;
		private		string _dataArea;
		private		string _dataType;
		private		string _address1;
		
		public	string	TagType { get { return _tagType; } }
		public	string	DataArea { get { return _dataArea; } }
		public	string	DataType { get { return _dataType; } }
		public	string	Address1 { get { return _address1; } }
		
		public EsaTagConverter()
		{
			_tagType = "";
			_dataArea = "";
			_dataType = "";
			_address1 = "";
		}
		
		/// <summary>
		/// Maps the IEC type to a tag type and data type, adds array or string size suffixes, picks
		/// the Modbus function-code text from the memory area and whether the address is real I/O,
		/// and formats the offset as hex. Unknown types leave TagType and DataType empty.
		/// </summary>
		public void Convert(Tag tag,WagoPlcType PlcModel )
		{
			int mbaddress;
			
			_tagType = "";
			_dataType = "";
					
			if (tag.Type == "BOOL")
			{
				_tagType = "BIT";
				_dataType = "Bit";
			}
			if (tag.Type == "BYTE")
			{
				_tagType = "B";
				_dataType = "Word";
			}
			if (tag.Type == "WORD")
			{
				_tagType = "UI";
				_dataType = "Word";
			}
			if (tag.Type == "DWORD")
			{
				_tagType = "UL";
				_dataType = "Dword";
			}
			if (tag.Type == "INT")
			{
				_tagType = "I";
				_dataType = "Word";
			}
			if (tag.Type == "UINT")
			{
				_tagType = "UI";
				_dataType = "Word";
			}
			if (tag.Type == "DINT")
			{
				_tagType = "L";
				_dataType = "Dword";
			}
			if (tag.Type == "REAL")
			{
				_tagType = "FLOAT";
				_dataType = "Floating (32-bit)";
			}
			// String types default to length 80. "STRING(20)" gives strpos 6 and endpos 9, so it
			// reads Substring(0, 9-6-1) of "20)", which is "20", and builds "STRING(20,1)" for a
			// scalar.
			if (tag.Type.IndexOf("STRING") != -1)
			{
				
			if (tag.Type.IndexOf("STRING") != -1)
			{
				_tagType = "STRING";
				_dataType ="String (Ansi)";
				int strLen;
				int strpos;
				string str;
				
				strLen = 80;
				strpos = tag.Type.IndexOf("(");
				if (strpos!=-1)
				{
					str = tag.Type.Substring(strpos + 1);
					int endpos = tag.Type.IndexOf(")");
					str = str.Substring(0,endpos - strpos - 1);
					strLen = System.Convert.ToInt16(str);
				}
				
				_tagType = _tagType + "(" + strLen.ToString() + "," + tag.Quantity.ToString() +")";
			}
				
			}
			// Non-string arrays get only the count: an INT array of 10 gives "I(10)".
			if ((tag.Quantity > 1) && (tag.Type.IndexOf("STRING") == -1))
			{
				_tagType = _tagType + "(" + tag.Quantity.ToString()+")";
			}
			
						
			// For 'I', a BOOL at an I/O address reads input status, and any other BOOL uses coils.
			// For 'Q' the BOOL choice is reversed. Non-BOOL tags always use the register text.
			switch (tag.MemoryArea)
			{
				
				case 'I':
					
						if (tag.Type == "BOOL")
						{
							if (tag.IsIOAdress(PlcModel))
							{
								_dataArea = "FC 02 (read input status)";
							}
							else
							{
								_dataArea = "FC 01-05 (read/write coil)";
							}
						}
						else
						{
							if (tag.IsIOAdress(PlcModel))
							{
								_dataArea = "FC 03-16 (read/write multiple registers)";
							}
							else
							{
								_dataArea = "FC 03-16 (read/write multiple registers)";
							}
						}
				  
				  break;
				  
				case 'Q':
					
						if (tag.Type == "BOOL")
						{
							if (tag.IsIOAdress(PlcModel))
							{
								_dataArea = "FC 01-05 (read/write coil)";
							}
							else
							{
								_dataArea = "FC 02 (read input status)";
							}
						}
						else
						{
							if (tag.IsIOAdress(PlcModel))
							{
								_dataArea = "FC 03-16 (read/write multiple registers)";
							}
							else
							{
								_dataArea = "FC 03-16 (read/write multiple registers)";
							}
						}
				 
					break;
					
				case 'M':
					
						if (tag.Type == "BOOL")
						{
							_dataArea = "FC 01-05 (read/write coil)";
						}
						else
						{
							_dataArea = "FC 03-16 (read/write multiple registers)";
						}
					
					break;
					
			}	
				
			IOType ioAreaType = IOType.DigitalOut;
			// Address1 is empty when the address does not convert.
			mbaddress = tag.GetModbusOffset(PlcModel,ref ioAreaType);
			if (mbaddress < 0)
			{
				_address1 = "";
			}
			else
			{
			  // Offsets below 256 give two hex digits: 18 gives "12".
			  if (mbaddress < 256)
			  {
				_address1 = mbaddress.ToString("X2");
			  }
			  else
			  {
				// Larger offsets give four hex digits with a space between byte pairs: 547 gives
				// "0223", which becomes "02 23".
				_address1 = mbaddress.ToString("X4");
				_address1 = _address1.Substring(0,2) + " " + _address1.Substring(2,2);
			  }				
			}
			
		}
	  
	}
	
	/// <summary>
	/// Typed wrapper over CollectionBase so Tags only takes Tag objects through Add. Clear and
	/// enumeration come from the base class.
	/// </summary>
	class TagList : System.Collections.CollectionBase
	{
	    public int Add(Tag tag) { return (List.Add(tag)); }
	    public void Remove(Tag tag) { List.Remove(tag); }
	}
	
	/// <summary>
	/// Owns the loaded tag list and the PLC family used for every conversion. The family defaults
	/// to G2.
	/// </summary>
	class WagoTags
	{
		protected WagoPlcType _PlcModel;
		
		public WagoPlcType PlcFamily { get {return _PlcModel;} set {_PlcModel = value; }}
		public TagList Tags;
		
		public WagoTags()
		{
			_PlcModel = WagoPlcType.G2;
			Tags = new TagList();
		}
		
		/// <summary>
		/// Strips "(* ... *)" text from one line. CommentLevel carries the nesting depth from line
		/// to line, so a line with no markers is blanked while the depth is above zero. Each marker
		/// found is handled by recursing on the text after it. For "a (* b *) c", the depth goes to
		/// 1, the recursion drops " b " at "*)", the depth returns to 0, and the result is "a  c".
		/// </summary>
		private string RemoveLineComments(string Line,ref int CommentLevel)
		{
			int closingTagPos=0;
			int openingTagPos=0;

				openingTagPos = Line.IndexOf("(*");
				closingTagPos = Line.IndexOf("*)");
									
				if ((openingTagPos==-1) && (closingTagPos==-1))
				{
					if (CommentLevel != 0)
					{
						Line = "";
					}
					
				}
				else
				{
				if (openingTagPos!=-1)
				{
					
					
					// An opening marker counts only when it comes before any closing marker on the
					// line. Otherwise the closing branch below handles the line first.
					if ((closingTagPos == -1) || (closingTagPos > openingTagPos))
					{
						CommentLevel++;
						if (CommentLevel==1)
						{
						
							// Only at the outermost level is the text before the marker kept. At
							// deeper levels that text is already inside a comment, so it is
							// dropped.
							Line = Line.Substring(0,openingTagPos) + RemoveLineComments(Line.Substring(openingTagPos+2),ref CommentLevel);
						}
						else
						{
							Line = RemoveLineComments(Line.Substring(openingTagPos+2),ref CommentLevel);
						}
					}
				}
				
				if (closingTagPos!=-1)
				{
					// A closing marker that comes before any opening marker ends one level, and
					// only the text after it is processed further.
					if ((openingTagPos == -1) || (openingTagPos > closingTagPos))
					{
						CommentLevel--;
						Line = RemoveLineComments(Line.Substring(closingTagPos+2),ref CommentLevel);
					}
				}
				
				}
				
			return Line;
				
		}
		
		/// <summary>
		/// Processes lines in order, sharing one depth counter, so a comment opened on one line
		/// blanks the following lines until it is closed. The array is modified in place and also
		/// returned.
		/// </summary>
		private string[] RemoveComments(string[] Lines)
		{
		  int CommentLevel;	
				
			CommentLevel = 0;
			
			for(int i = 0; i < Lines.Length; i++)
			{
			 Lines[i] = RemoveLineComments(Lines[i],ref CommentLevel);
			}
			
			return Lines; 
			
		}
		
		/// <summary>
		/// Reads the bounds from the "[min..max]" text and returns max - min + 1. For example,
		/// "[0..9]" gives 10 and "[1..4]" gives 4. A line without '[' gives 1. A '[' without ".."
		/// or ']' makes Substring throw.
		/// </summary>
		private int GetTagArrayQuantity(string Line)
		{
			int Qty = 1;
			
			int ArraySizePos = Line.IndexOf("[");
			if (ArraySizePos != -1)
			{
			  int OfPos = Line.IndexOf("..");

			  ArraySizePos++;
			  string sMin = Line.Substring(ArraySizePos,OfPos - ArraySizePos);
			  int iMin = Convert.ToInt32(sMin);
			  ArraySizePos = OfPos + 2;
			  OfPos = Line.IndexOf("]");
			  string sMax = Line.Substring(ArraySizePos,OfPos - ArraySizePos);
			  int iMax = Convert.ToInt32(sMax);
			  Qty = iMax - iMin + 1;
			}  
				
			return Qty;
		}
		
		/// <summary>
		/// Accepts only declarations ending in ';' whose name part holds an "AT %" address, such as
		/// "Motor AT %QX0.1 : BOOL := TRUE;". An initial value after ":=" is cut off, and the
		/// result is name "Motor", type "BOOL", address "%QX0.1". Every other line gives null.
		/// </summary>
		private Tag Parse(string Line)
		{
			string name="";
			string iecaddress="";
			string vartype="";
			int pos;
			Tag t;
			int iQty = 1;
			
			pos = Line.IndexOf(";");
			
			if (pos!=-1)
			{
				Line = Line.Substring(0,pos); //Remove semicolon and MSB
				
				//Search for initial tag marker
				pos = Line.IndexOf(":=");
				
				if (pos!=-1) //if it exists, remove it.
				{
					Line = Line.Substring(0,pos);
				}
				
				pos = Line.IndexOf(":"); //find the separator;
				
				if (pos!=-1)
				{
					name = Line.Substring(0,pos); //Get the name
					name = name.Trim(); //trim spaces
					pos++; //jump over separator
					vartype = Line.Substring(pos,Line.Length-pos); //get the type
					
					// For an "ARRAY [..] OF T" declaration, the element type after "OF" becomes
					// the tag type and the element count goes into Quantity.
					pos = vartype.IndexOf("ARRAY"); //Check if it's an array
					if (pos != -1)
					{
					
					  iQty = GetTagArrayQuantity(vartype);  //If it's an array get the
					                                        //number of elements
					  pos = vartype.IndexOf("OF"); //Now get the type
					  vartype = vartype.Substring(pos + 2);
					}
					
					vartype = vartype.Trim();
					pos = name.IndexOf("%"); //See if it's addressed I/O
					
					if (pos!=-1)
					{
						iecaddress = name.Substring(pos,name.Length-pos); //Get the IEC address
						// The last "AT" ends the name, and everything from '%' onward is the
						// address.
						pos = name.LastIndexOf("AT"); //Get rid of the " AT % I/O IEC" substring
						name = name.Substring(0,pos);
						name = name.Trim(); //trim spaces
						t = new Tag(name,vartype,iecaddress);
						t.Quantity = iQty;
						return (t);
					}
					
					
				}
				
			}
			return null;
		}
		
		/// <summary>
		/// Clears the current tags before reading, so a failure leaves the list empty or partly
		/// filled. Exceptions from reading or parsing are not caught here and reach the caller.
		/// Returns the number of tags loaded.
		/// </summary>
		public int LoadExpFile(string Filename)
		{
			int lineCount = 0;
			Tags.Clear();
			
			try
			{
				Tag t;
				string[] Lines = File.ReadAllLines(Filename);
				Lines = RemoveComments(Lines);
				
				foreach (string Line in Lines)
				{
				 // Lines blanked by comment removal are skipped without parsing.
				 if (Line!="") t = Parse(Line);
				 else t = null;
				 if (t!=null)
				 {
				  Tags.Add(t);
				  lineCount++;
				 }
				}
				 

			
			}
			finally //In case of an error reset
			{
				lineCount = 0;
			}
			    return Tags.Count;
			
			   
		}
		  
		/// <summary>
		/// Writes Filename + ".xlsx" with five sheets. The "Tags" sheet holds the format version in
		/// A2, the column headers in row 11, and one row per convertible tag from row 12 on.
		/// Returns the number of tag rows, or -1 if the file cannot be written.
		/// </summary>
		public int  ExportEsaCrew (string Filename, string Device, string FolderName)
		{
			string[] TagHeader = {
									"Name",
			                        "Folder",
			                        "Description",
			                        "TagType",
			                        "AddressType",
			                        "Device",
			                        "DynamicDevice",
			                        "DynamicDeviceTag",
			                        "DataArea",
			                        "DataType",
			                        "Address1",
			                        "Address2",
			                        "Address3",
			                        "Address4",
			                        "Address5",
			                        "Panel",
			                        "LinkedTag",
			                        "SharedDevice",
			                        "SharedDeviceTag",
			                        "StringFillLength",
			                        "StringFillChar",
			                        "StringFillMode",
			                        "Persistent",
			                        "ReadOnly",
			                        "AlwaysUpdate",
			                        "UseInScript",
			                        "NetworkId",
			                        "Refresh(ms)",
			                        "OffscanMode",
			                        "UseDefault",
			                        "UseDefaultDevice",
			                        "DefaultValue" };
			                     
			int lineCount = 0;                 
			                 
			ExcelPackage p = new ExcelPackage();

        	using (p)
        	{
            //set the metadata
				p.Workbook.Properties.Author = "Jane Doe";
				p.Workbook.Properties.Title = "A2WagoTagExport";

            //Create the worksheets
				p.Workbook.Worksheets.Add("Tags");
				p.Workbook.Worksheets.Add("Transformations");
				p.Workbook.Worksheets.Add("Limits");
				p.Workbook.Worksheets.Add("Thresholds");
				p.Workbook.Worksheets.Add("Indexes");
				
            //Write the format version to cell A2
				ExcelWorksheet ws = p.Workbook.Worksheets[1];
				ws.Name = "Tags";
				// Cells are addressed as [row, column], so [2,1] is A2.
				ws.Cells[2,1].Value = "1.0.1";
				int iRow = 11;
				
				for (int i=0; i < TagHeader.Length; i++)
				{
				 ws.Cells[iRow,i + 1].Value = TagHeader[i];
				}
				
				iRow++;
				EsaTagConverter tc = new EsaTagConverter();
				
				IOType iotype = IOType.DigitalOut;
				foreach(Tag tag in Tags)
				{
				 tc.Convert(tag,_PlcModel);
				 // Tags whose address gives no Modbus offset are left out and do not count toward
				 // the result.
				 if (tag.GetModbusOffset(_PlcModel,ref iotype)>=0)
				 { 
				  lineCount++;
				 
				  ws.Cells[iRow,1].Value = tag.Name;
				  ws.Cells[iRow,2].Value = FolderName;
				  ws.Cells[iRow,4].Value = tc.TagType;
				  ws.Cells[iRow,5].Value = "Device";
				  ws.Cells[iRow,6].Value = Device;
				  ws.Cells[iRow,9].Value = tc.DataArea;
				  ws.Cells[iRow,10].Value = tc.DataType;
				  // Column 11 is Address1, written as "Address=" followed by the hex text, as in
				  // "Address=02 23".
				  ws.Cells[iRow,11].Value = "Address=" + tc.Address1;
				 
				  iRow++;
				 }
				}

				// The whole workbook is built in memory first, so nothing is written to disk until
				// this point.
				byte[] output = p.GetAsByteArray();
				string path = Filename + ".xlsx";
				try
				{
				File.WriteAllBytes(path, output);
				}
				catch (IOException)
				{
					lineCount = -1;
					
				}
				catch (System.UnauthorizedAccessException)
				{
					lineCount = -1;
				}
				
				return lineCount;
			}	                 
		}	  
		
		/// <summary>
		/// Writes Filename + ".csv" with a three-line preamble, a column header, and one row per
		/// convertible tag, using PlcId as the Internal/External value. Returns the row count, or
		/// -1 on the caught exceptions. Any other exception propagates, and the writer is closed in
		/// every case.
		/// </summary>
		public int ExportProfaceCSV(string Filename,string PlcId)
		{
		  int RetVal = 0;
		  
		  // The preamble ends with CRLF and WriteLine adds another line break, so an empty line
		  // follows it in the file.
		  string CsvHeader = "\"GP-Pro EX\"\r\n\"File Type\",\"SymbolVariable\"\r\n\"File Version\",\"3\",\"0\"\r\n";
		  
		  StreamWriter sw = null;
		  
		  try
		  {
		    sw = new StreamWriter(Filename + ".csv");
		    
		    sw.WriteLine(CsvHeader);
		    
		    CsvHeader ="\"Name\",\"Index\",\"Type\",\"Internal/External\",\"Address\",\"Keep\",\"Comment\"";
		    sw.WriteLine(CsvHeader);
		    IOType ioType = IOType.DigitalOut;
		    string Index = "";
		    string Type = "WordAddress";
		    string Address = "000000";
		    string Comment = "";
		    int iAddress;
		    int iVarType= 0;
		    
		    
		    foreach(Tag tag in Tags)
		    {
		      // Offsets of -1 are skipped. ioType is shared across iterations, and each successful
		      // call sets it for that tag.
		      iAddress = tag.GetModbusOffset(_PlcModel,ref ioType);
		      
		      
		      if (iAddress >= 0)
		      {
		        
		       RetVal++;
		       
		       if (tag.IsDiscrete()) Type = "BitAddress";
		                   else Type = "WordAddress";
		       // The written address is one-based: offset 547 becomes 548.
		       iAddress++;
		       
		       switch(ioType)
		       {
		       	case IOType.DigitalOut: iVarType = 0; break;
		       	case IOType.DigitalIn: iVarType = 1; break;
		       	case IOType.AnalogOut: iVarType = 4; break;
		       	case IOType.AnalogIn: iVarType = 3; break;
		       }
		       
		       // A class digit (0 for DigitalOut, 1 for DigitalIn, 4 for AnalogOut, 3 for
		       // AnalogIn) followed by five zero-padded digits. For example, DigitalOut 548 gives
		       // "000548".
		       Address = iVarType.ToString()+iAddress.ToString("00000");
		       
		       
		       // Fields are written unquoted, and Index, Keep and Comment are empty.
		       CsvHeader = string.Format("{0},{1},{2},{3},{4},{5},{6}",tag.Name,Index,Type,PlcId,Address,"",Comment);
		       sw.WriteLine(CsvHeader);
		      }
		    }
		    
		  }
		  catch(System.InvalidCastException)
		  {
		    RetVal = -1;

		  }
		  catch(IOException)
		  {
		    RetVal = -1;
		  }
		  catch(System.UnauthorizedAccessException)
		  {
		    RetVal = -1;
		  }
		  finally
		  {
		    if (null!= sw) sw.Close();
		  }
		  return RetVal;
		}
		
	}
	
}
