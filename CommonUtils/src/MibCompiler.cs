/*
 * Compiles ASN.1 MIB module text, read line by line from a MibFile's stream reader, into module
 * objects with object identifiers. ParseSyntaxElement is a hand-written state machine that turns
 * characters into one token at a time and holds it in the m_Found* fields. The SyntaxUnit* helpers
 * either peek at that token or consume it, and they scan a new one only when m_FoundElement is
 * Unknown. Recursive-descent methods starting at CompileModule walk each "Name DEFINITIONS ::=
 * BEGIN ... END" block and skip imports, macros, type bodies and clauses. They create an object
 * for each value assignment whose braces hold a known parent name and numbers. Errors go through
 * CompileError, which records the result, forces end of file and sets m_Compiled so the parsing
 * loops unwind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CommonUtils
{
	public class MibCompiler
	{
		/// <summary>
		/// Outcome of the last Compile: Ok unless CompileError stored a failure code. It is left
		/// unchanged when the file had no reader.
		/// </summary>
		public MibCompilerResult Result
		{
			get
			{
				return m_CompileResult;
			}
		}

		/// <summary>
		/// Count of lines read from the stream so far in the current Compile; after an error it is
		/// the line the lexer had reached.
		/// </summary>
		public int LineNumber
		{
			get
			{
				return m_ParseLines;
			}
		}

		public MibCompiler()
		{
			// Shared buffer for the text of the current token. The next token overwrites it, so
			// callers take ToString copies.
			m_FoundString = new StringBuilder(1000);

			m_Keywords = new SortedList<string, Keyword>(4);
			m_BuildinTypes = new SortedList<string, MibObjectType>(4);
			m_CompileOid = new Oid();

			// Keyword names use '_' where MIB text uses '-', so DISPLAY_HINT is registered as
			// "DISPLAY-HINT". The placeholder __ becomes "--", which a scanned word can never
			// equal because words always start with a letter.
			foreach (Keyword keyword in Enum.GetValues(typeof(Keyword)))
			{
				string str = keyword.ToString();
				str = str.Replace('_', '-');
				m_Keywords.Add(str, keyword);
			}

			// Built-in type names use a double underscore for a space and a single one for a
			// hyphen: OCTET__STRING becomes "OCTET STRING" and TEXTUAL_CONVENTION becomes
			// "TEXTUAL-CONVENTION". The order of the two replacements matters, because replacing
			// '_' first would turn OCTET__STRING into "OCTET--STRING".
			foreach (MibObjectType type in Enum.GetValues(typeof(MibObjectType)))
			{
				string str = type.ToString();
				str = str.Replace("__", " ");
				str = str.Replace('_', '-');
				m_BuildinTypes.Add(str, type);
			}
		}

		/// <summary>
		/// Compiles the modules of the file one after another. All lexer state is reset first,
		/// since the fields keep their values from any earlier Compile on this instance.
		/// </summary>
		public void Compile(MibFile file)
		{
			m_File = file;
			m_StreamReader = file.m_StreamReader;

			// With no reader nothing is parsed and Result keeps its previous value.
			if (m_StreamReader == null)
			{
				return;
			}

			m_ParseLine = null;
			m_ParseLines = 0;
			m_ParseIndexHead = 0;
			m_ParseIndexTail = 0;
			m_ParseIndexActual = 0;
			m_ParseSpaceValues = 0;
			m_ParseState = ParseState.Search;
			m_FoundString.Length = 0;
			m_FoundElement = SyntaxType.Unknown;
			m_FoundOperator = Operator.Unknown;
			m_FoundKeyword = Keyword.__;
			m_FoundBuildinType = MibObjectType.__;
			m_ParseComment = false;
			m_CompileResult = MibCompilerResult.Ok;

			// CompileSuccessful peeks at the next token, so after a module's END this loop sees
			// EndOfFile when nothing follows and stops instead of starting another module.
			while (((m_FoundElement != SyntaxType.EndOfFile)) && ((m_CompileResult == MibCompilerResult.Ok)))
			{
				CompileModule();
			}
		}

		/// <summary>
		/// Records a failure and ends parsing. Setting m_FoundElement to EndOfFile stops Compile's
		/// loop, and m_Compiled makes the parsing loops and the lexer return. The current module is
		/// told to delete all its objects.
		/// </summary>
		private void CompileError(MibCompilerResult result)
		{
			m_FoundElement = SyntaxType.EndOfFile;
			m_CompileResult = result;
			m_Compiled = true;

			if (m_CompileModule != null)
			{
				m_CompileModule.DeleteAllObjects();
			}
		}

		/// <summary>
		/// Ends a module after its END keyword. The next token is fetched before m_Compiled is set,
		/// because the lexer returns as soon as m_Compiled is true and would stop this lookahead
		/// after one character. The peeked token lets Compile see EndOfFile, or it leaves the next
		/// module's name pending for the next CompileModule.
		/// </summary>
		private void CompileSuccessful()
		{
			m_CompileResult = MibCompilerResult.Ok;
			m_FoundElement = SyntaxType.Unknown;
			SyntaxUnitType();
			m_Compiled = true;
		}
		private void LogCompileSyntax()
		{
		}

		private void LogCompileObject(MibModule module, MibObject mibObject)
		{
		}

		/// <summary>
		/// Finishes a word scanned in Value state and classifies it. The slice from
		/// m_ParseIndexHead to m_ParseIndexActual is appended to the buffer. A lower-case first
		/// letter makes an Identifier; otherwise the text is looked up as a keyword, then as a
		/// built-in type, and anything else is a Type. extension is true when the word ended at
		/// whitespace or line end, which lets a Type word be joined with the next word to form a
		/// two-word built-in type.
		/// </summary>
		private void ParseValue(bool extension)
		{
			if ((m_ParseIndexActual - m_ParseIndexHead) > 0)
			{
				m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexActual - m_ParseIndexHead);

				// m_ParseSpaceValues counts the words appended for this token. The first word
				// records its length and end position so the token can be cut back to that single
				// word later.
				if (m_ParseSpaceValues++ == 0)
				{
					m_FoundStringSpaceIndex = m_ParseIndexActual - m_ParseIndexHead;
					m_ParseIndexTail = m_ParseIndexActual;
				}

				m_ParseIndexHead = m_ParseIndexActual;
			}

			// An empty slice yields no token and scanning simply resumes.
			if (m_FoundString.Length == 0)
			{
				m_ParseState = ParseState.Search;
			}
			else if (char.IsLower(m_FoundString[0]))
			{
				// The lower-case test comes before any table lookup, so a name such as sysDescr is
				// always an Identifier and never a keyword.
				m_FoundElement = SyntaxType.Identifier;
				m_ParseState = ParseState.Search;
				m_Found = true;
			}
			else if (m_Keywords.TryGetValue(m_FoundString.ToString(), out m_FoundKeyword))
			{
				m_FoundElement = SyntaxType.Keyword;
				m_ParseState = ParseState.Search;
				m_Found = true;
			}
			else if (m_BuildinTypes.TryGetValue(m_FoundString.ToString(), out m_FoundBuildinType))
			{
				m_FoundElement = SyntaxType.BuildinType;
				m_ParseState = ParseState.Search;
				m_Found = true;
			}
			else
			{
				// Example for "OCTET STRING": "OCTET" alone matches nothing, so a space is
				// appended and ValueSpacing waits for the next word. "STRING" is then appended,
				// and on this second call "OCTET STRING" is found among the built-in types.
				m_FoundElement = SyntaxType.Type;

				if ((extension) && (m_ParseSpaceValues == 1))
				{
					m_FoundString.Append(' ');
					m_ParseState = ParseState.ValueSpacing;
				}
				else
				{
					// A second word that did not complete a known type is dropped. For "Foo Bar"
					// the buffer is cut back to "Foo" and the scan position is rewound to the end
					// of "Foo", so "Bar" is read again as its own token.
					if (m_ParseSpaceValues > 1)
					{
						m_FoundString.Length = m_FoundStringSpaceIndex;
						m_ParseIndexActual = m_ParseIndexTail;
					}

					m_ParseState = ParseState.Search;
					m_Found = true;
				}
			}
		}

		/// <summary>
		/// Scans forward to the next token and stores it in the m_Found* fields. The current line
		/// and the scan indices persist between calls, so each call resumes just after the previous
		/// token, and a new line is read only when the current one is used up. Each character is
		/// handled by the state in m_ParseState. A state that must see a character again steps
		/// m_ParseIndexActual back by one, which the increment after the switch undoes.
		/// </summary>
		private void ParseSyntaxElement()
		{
			char character;

			// Clears the previous token. The SyntaxUnit helpers call here only when m_FoundElement
			// is Unknown, so nothing pending is lost.
			m_FoundString.Length = 0;
			m_FoundElement = SyntaxType.Unknown;
			m_FoundOperator = Operator.Unknown;
			m_FoundKeyword = Keyword.__;
			m_FoundBuildinType = MibObjectType.__;
			m_Found = false;

			// Runs while a partly scanned line is held or the stream has more.
			while ((m_ParseLine != null) || (!m_StreamReader.EndOfStream))
			{
				if (m_ParseLine == null)
				{
					m_ParseLine = m_StreamReader.ReadLine();

					if (m_ParseLine == null)
					{
						m_FoundElement = SyntaxType.EndOfFile;
						return;
					}

					m_ParseLines++;
				}

				while(m_ParseIndexActual < m_ParseLine.Length)
				{
					character = m_ParseLine[m_ParseIndexActual];

					switch (m_ParseState)
					{
						case ParseState.Search:
							// A letter starts a word. m_ParseSpaceValues is reset only here, so
							// the count spans both words of a two-word type.
							if (char.IsLetter(character))
							{
								m_ParseIndexHead = m_ParseIndexActual;
								m_ParseSpaceValues = 0;
								m_ParseState = ParseState.Value;
							}
							else if (char.IsDigit(character))
							{
								m_ParseIndexHead = m_ParseIndexActual;
								m_ParseState = ParseState.Digit; 
							}
							else if (char.IsPunctuation(character))
							{
								// The quote itself is excluded: Head and Tail start just after it.
								// Tail then follows the last non-space character, so trailing
								// spaces inside the string are dropped.
								if (character == '"') // string
								{
									m_ParseIndexHead = m_ParseIndexActual + 1;
									m_ParseIndexTail = m_ParseIndexActual + 1;
									m_ParseState = ParseState.String;
								}
								else if (character == '-') // comment
								{
									// A single hyphen may start a comment (--) or a negative
									// number. Head stays on the hyphen so that a number keeps its
									// sign, for example "-5".
									m_ParseIndexHead = m_ParseIndexActual;
									m_ParseState = ParseState.CommentLeading;
								}
								else if (character == '.')
								{
									m_ParseState = ParseState.RangeLeading;
								}
								else if (character == ':')
								{
									m_ParseState = ParseState.AssignmentLeading;
								}
								else if (character == '\'') // other digit
								{
									// Quoted numbers such as 'FF'H start after the opening quote.
									m_ParseIndexHead = m_ParseIndexActual + 1;
									m_ParseState = ParseState.DigitOther;
								}
								else if (character == '(')
								{
									// Single-character operators are complete at once.
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.ParenthesisOpen;
									m_Found = true;
								}
								else if (character == ')')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.ParenthesisClose;
									m_Found = true;
								}
								else if (character == '{')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.BraceOpen;
									m_Found = true;
								}
								else if (character == '}')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.BraceClose;
									m_Found = true;
								}
								else if (character == '[')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.BracketOpen;
									m_Found = true;
								}
								else if (character == ']')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.BracketClose;
									m_Found = true;
								}
								else if (character == ',')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.Comma;
									m_Found = true;
								}
								else if (character == ';')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.Semicolon;
									m_Found = true;
								}
							}
							else if (char.IsSymbol(character))
							{
								if (character == '|')
								{
									m_FoundElement = SyntaxType.Operator;
									m_FoundOperator = Operator.Or;
									m_Found = true;
								}
							}
							else if (!char.IsWhiteSpace(character))
							{
								// Whitespace is skipped here. Characters outside the letter,
								// digit, punctuation and symbol groups end compilation with a
								// syntax error, while unlisted punctuation and symbols are passed
								// over.
								CompileError(MibCompilerResult.SyntaxError);
							}
							break;

						case ParseState.Value:
							// A word runs over letters and digits. A hyphen may join its parts, as
							// in OBJECT-TYPE, or it starts a comment if another hyphen follows.
							if (!char.IsLetterOrDigit(character))
							{
								if (character == '-')
								{
									m_ParseState = ParseState.ValueHyphenTrailing;
								}
								else if (char.IsWhiteSpace(character))
								{
									// The whitespace character is stepped back over so it is seen
									// again, now in the state ParseValue chose.
									ParseValue(true);
									m_ParseIndexActual--;
								}
								else
								{
									// Any other character ends the word and is re-read in Search,
									// so "name::=" yields the word and then the assignment.
									ParseValue(false);
									m_ParseIndexActual--;
								}
							}
							break;

						case ParseState.ValueSpacing:
							// Waits past whitespace for a possible second word. A letter or digit
							// starts that word with Head on it, while any other character closes
							// the token as a single word.
							if (!char.IsWhiteSpace(character))
							{
								if (char.IsLetterOrDigit(character))
								{
									m_ParseState = ParseState.Value;
									m_ParseIndexHead = m_ParseIndexActual;
								}
								else
								{
									ParseValue(false);
									m_ParseIndexActual--;
								}
							}
							break;

						case ParseState.ValueHyphenTrailing:
							// After a hyphen: a letter or digit continues the word, as in
							// OBJECT-TYPE; a second hyphen ends the word and enters a comment;
							// whitespace ends the word and is consumed; anything else ends the
							// word and is re-read.
							if (char.IsLetterOrDigit(character))
							{
								m_ParseState = ParseState.Value;
							}
							else if (character == '-')
							{
								ParseValue(false);
								m_ParseState = ParseState.Comment;
							}
							else if (char.IsWhiteSpace(character))
							{
								ParseValue(true);
							}
							else
							{
								ParseValue(false);
								m_ParseIndexActual--;
							}
							break;

						case ParseState.Digit:
							// A decimal number ends at the first non-digit, which is stepped back
							// over and re-read in Search. So "255)" yields 255 and then the
							// closing parenthesis.
							if (!char.IsDigit(character))
							{
								if ((m_ParseIndexActual - m_ParseIndexHead) > 0)
								{
									m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexActual - m_ParseIndexHead);
									m_FoundElement = SyntaxType.Digit;
									m_FoundDigitType = DigitType.Decimal;
									m_Found = true;
								}

								m_ParseIndexActual--;
								m_ParseState = ParseState.Search;
							}
							break;

						case ParseState.DigitOther:
							// Letters and digits form the quoted value. The closing quote marks
							// its end in Tail, and any other character is a syntax error.
							if (!char.IsLetterOrDigit(character))
							{
								if (character == '\'')
								{
									m_ParseIndexTail = m_ParseIndexActual;
									m_ParseState = ParseState.DigitOtherTrailing;
								}
								else
								{
									m_ParseState = ParseState.Search;
									CompileError(MibCompilerResult.SyntaxError);
								}
							}
							break;

						case ParseState.DigitOtherTrailing:
							// The suffix after the closing quote picks the base: B for binary, H
							// for hexadecimal, in either case. An empty value such as ''H yields
							// no token and scanning goes on.
							if (char.ToUpper(character) == 'B')
							{
								if ((m_ParseIndexTail - m_ParseIndexHead) > 0)
								{
									m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexTail - m_ParseIndexHead);
									m_FoundElement = SyntaxType.Digit;
									m_FoundDigitType = DigitType.Binary;
									m_Found = true;
								}
							}
							else if (char.ToUpper(character) == 'H')
							{
								if ((m_ParseIndexTail - m_ParseIndexHead) > 0)
								{
									m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexTail - m_ParseIndexHead);
									m_FoundElement = SyntaxType.Digit;
									m_FoundDigitType = DigitType.Hexadecimal;
									m_Found = true;
								}
							}
							else
							{
								CompileError(MibCompilerResult.SyntaxError);
							}

							m_ParseState = ParseState.Search;
							break;

						case ParseState.String:
							// At the closing quote, the text between Head and Tail becomes a
							// String token.
							if (character == '"')
							{
								if ((m_ParseIndexTail - m_ParseIndexHead) > 1)
								{
									m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexTail - m_ParseIndexHead);
								}

								m_FoundElement = SyntaxType.String;
								m_Found = true;
								m_ParseState = ParseState.Search;
							}
							else if (!char.IsWhiteSpace(character))
							{
								m_ParseIndexTail = m_ParseIndexActual + 1;
							}
							break;

						case ParseState.StringLeading:
							// Continues a string on a new line. Leading whitespace is skipped, and
							// the first other character restarts the String state with Head on it.
							// A quote here ends the string with what earlier lines gathered.
							if (character == '"')
							{
								m_FoundElement = SyntaxType.String;
								m_Found = true;
								m_ParseState = ParseState.Search;
							}
							else if (!char.IsWhiteSpace(character))
							{
								m_ParseIndexHead = m_ParseIndexActual;
								m_ParseState = ParseState.String;
							}
							break;

						case ParseState.CommentLeading:
							// A second hyphen opens a comment whose text starts after "--". A
							// digit turns the hyphen into a minus sign.
							if (character == '-')
							{
								m_ParseIndexHead = m_ParseIndexActual + 1;
								m_ParseState = ParseState.Comment;
							}
							else if (char.IsDigit(character))
							{
								m_ParseState = ParseState.Digit;
							}
							else
							{
								CompileError(MibCompilerResult.SyntaxError);
								m_ParseState = ParseState.Search;
							}
							break;

						case ParseState.Comment:
							// A comment ends at the next "--" or at line end. A single hyphen
							// inside it, as in "a-b", returns to Comment.
							if (character == '-')
							{
								m_ParseState = ParseState.CommentTrailing;
							}
							break;

						case ParseState.CommentTrailing:
							if (character == '-')
							{
								// Comment text becomes a token only when m_ParseComment is set,
								// which Compile clears; otherwise comments are skipped.
								if ((m_ParseComment) && ((m_ParseIndexActual - m_ParseIndexHead) > 0))
								{
									m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexActual - m_ParseIndexHead);
									m_FoundElement = SyntaxType.Comment;
									m_Found = true;
								}

								m_ParseState = ParseState.Search;
							}
							else
							{
								m_ParseState = ParseState.Comment;
							}
							break;

						case ParseState.AssignmentLeading:
							// "::=" is built in steps, and any other character after ':' or '::'
							// is a syntax error.
							if (character == ':')
							{
								m_ParseState = ParseState.AssignmentTrailing;
							}
							else
							{
								CompileError(MibCompilerResult.SyntaxError);
								m_ParseState = ParseState.Search;
							}
							break;

						case ParseState.AssignmentTrailing:
							if (character == '=')
							{
								m_FoundElement = SyntaxType.Operator;
								m_FoundOperator = Operator.Assignment;
								m_Found = true;
							}
							else
							{
								CompileError(MibCompilerResult.SyntaxError);
							}

							m_ParseState = ParseState.Search;
							break;

						case ParseState.RangeLeading:
							// ".." is the range operator, and a lone '.' is a syntax error.
							if (character == '.')
							{
								m_FoundElement = SyntaxType.Operator;
								m_FoundOperator = Operator.Range;
								m_Found = true;
							}
							else
							{
								CompileError(MibCompilerResult.SyntaxError);
							}

							m_ParseState = ParseState.Search;
							break;
					}

					// The index moves past the current character before returning, so the next
					// call resumes after the token just found.
					m_ParseIndexActual++;

					// CompileError may have run inside the switch, and returning here stops the
					// scan at once.
					if (m_Compiled)
					{
						return;
					}

					if (m_Found)
					{
						LogCompileSyntax();

						return;
					}
				}

				// The end of a line acts as a separator. A pending word or number is finished, a
				// string gets a space and continues on the next line, and comments end. A
				// half-read quoted number, "::=" or ".." is a syntax error.
				switch (m_ParseState)
				{
					case ParseState.Value:
					case ParseState.ValueHyphenTrailing:
						ParseValue(true);
						break;

					case ParseState.Digit:
						if ((m_ParseIndexActual - m_ParseIndexHead) > 0)
						{
							m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexActual - m_ParseIndexHead);
							m_FoundElement = SyntaxType.Digit;
							m_FoundDigitType = DigitType.Decimal;
							m_Found = true;
						}

						m_ParseState = ParseState.Search;
						break;

					case ParseState.String:
						if ((m_ParseIndexTail - m_ParseIndexHead) > 1)
						{
							m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexTail - m_ParseIndexHead);
						}

						// Example: a line ending in "abc with spaces after it, followed by a line
						// holding def", gives "abc def".
						m_FoundString.Append(' ');
						m_ParseState = ParseState.StringLeading;
						break;

					case ParseState.CommentLeading:
					case ParseState.CommentTrailing:
						m_ParseState = ParseState.Search;
						break;

					case ParseState.Comment:
						if ((m_ParseComment) && ((m_ParseIndexActual - m_ParseIndexHead) > 0))
						{
							m_FoundString.Append(m_ParseLine, m_ParseIndexHead, m_ParseIndexActual - m_ParseIndexHead);
							m_FoundElement = SyntaxType.Comment;
							m_Found = true;
						}

						m_ParseState = ParseState.Search;
						break;

					case ParseState.DigitOther:
					case ParseState.DigitOtherTrailing:
					case ParseState.AssignmentLeading:
					case ParseState.AssignmentTrailing:
					case ParseState.RangeLeading:
						m_ParseState = ParseState.Search;
						CompileError(MibCompilerResult.SyntaxError);
						break;
				}

				// The line is dropped only when fully scanned, because ParseValue may have rewound
				// the index into it to re-read a second word.
				if (m_ParseIndexActual >= m_ParseLine.Length)
				{
					m_ParseLine = null;
					m_ParseIndexHead = 0;
					m_ParseIndexTail = 0;
					m_ParseIndexActual = 0;
				}

				if (m_Compiled)
				{
					return;
				}

				if (m_Found)
				{
					LogCompileSyntax();
					return;
				}
			}

			// The stream has ended. An unterminated string, quoted number or operator is a syntax
			// error; everything else just ends in EndOfFile.
			switch (m_ParseState)
			{
				case ParseState.DigitOther:
				case ParseState.DigitOtherTrailing:
				case ParseState.String:
				case ParseState.StringLeading:
				case ParseState.AssignmentLeading:
				case ParseState.AssignmentTrailing:
				case ParseState.RangeLeading:
					m_ParseState = ParseState.Search;
					CompileError(MibCompilerResult.SyntaxError);
					break;
			}

			m_FoundElement = SyntaxType.EndOfFile;
		}

		/// <summary>
		/// Peeks at the kind of the pending token without consuming it, and scans a new one only
		/// when none is pending.
		/// </summary>
		private SyntaxType SyntaxUnitType()
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			return m_FoundElement;
		}

		/// <summary>
		/// Discards the pending token, so the next peek scans a new one.
		/// </summary>
		private void SyntaxUnitTypeConsume()
		{
			m_FoundElement = SyntaxType.Unknown;
		}

		/// <summary>
		/// Consumes the pending token and returns its text if it is a Type (an upper-case name that
		/// is neither keyword nor built-in type), otherwise null. The token is consumed even on a
		/// mismatch, so a failed check cannot be retried with another helper; the helpers below
		/// work the same way.
		/// </summary>
		private string SyntaxUnitTypeValue()
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			if (m_FoundElement != SyntaxType.Type)
			{
				m_FoundElement = SyntaxType.Unknown;
				return null;
			}

			m_FoundElement = SyntaxType.Unknown;

			return m_FoundString.ToString();
		}

		/// <summary>
		/// Consumes the pending token and returns its text for a String, otherwise null.
		/// </summary>
		private string SyntaxUnitString()
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			if (m_FoundElement != SyntaxType.String)
			{
				m_FoundElement = SyntaxType.Unknown;
				return null;
			}

			m_FoundElement = SyntaxType.Unknown;

			return m_FoundString.ToString();
		}

		/// <summary>
		/// Consumes the pending token and returns true with its built-in type, or false with the __
		/// placeholder.
		/// </summary>
		private bool SyntaxUnitBuildinType(out MibObjectType objectType)
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			if (m_FoundElement != SyntaxType.BuildinType)
			{
				m_FoundElement = SyntaxType.Unknown;
				objectType = MibObjectType.__;
				return false;
			}

			m_FoundElement = SyntaxType.Unknown;

			objectType = m_FoundBuildinType;
			return true;
		}

		/// <summary>
		/// Consumes the pending token and returns its keyword, or __ when the token is not a
		/// keyword.
		/// </summary>
		private Keyword SyntaxUnitKeyword()
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			if (m_FoundElement != SyntaxType.Keyword)
			{
				m_FoundElement = SyntaxType.Unknown;
				return Keyword.__;
			}

			m_FoundElement = SyntaxType.Unknown;

			return m_FoundKeyword;
		}

		/// <summary>
		/// Consumes the pending token and returns its text for a lower-case Identifier, otherwise
		/// null.
		/// </summary>
		private string SyntaxUnitIdentifierValue()
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			if (m_FoundElement != SyntaxType.Identifier)
			{
				m_FoundElement = SyntaxType.Unknown;
				return null;
			}

			m_FoundElement = SyntaxType.Unknown;

			return m_FoundString.ToString();
		}

		/// <summary>
		/// Consumes the pending token and converts a decimal or hexadecimal number to int; value is
		/// 0 on every failure. For example, "-5" gives -5 and "FF" from 'FF'H gives 255. Binary
		/// numbers and text that does not fit an int, such as hexadecimal "100000000", return
		/// false; the latter fails through the caught exception.
		/// </summary>
		private bool SyntaxUnitDigitValue(out int value)
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			value = 0;

			if (m_FoundElement != SyntaxType.Digit)
			{
				m_FoundElement = SyntaxType.Unknown;
				return false;
			}

			m_FoundElement = SyntaxType.Unknown;

			try
			{
				if (m_FoundDigitType == DigitType.Decimal)
				{
					value = int.Parse(m_FoundString.ToString(), NumberStyles.Integer);
					return true;
				}

				if (m_FoundDigitType == DigitType.Hexadecimal)
				{
					value = int.Parse(m_FoundString.ToString(), NumberStyles.HexNumber);
					return true;
				}
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// Consumes the pending token and returns its operator, or Unknown when the token is not an
		/// operator.
		/// </summary>
		private Operator SyntaxUnitOperator()
		{
			if (m_FoundElement == SyntaxType.Unknown)
			{
				ParseSyntaxElement();
			}

			if (m_FoundElement != SyntaxType.Operator)
			{
				m_FoundElement = SyntaxType.Unknown;
				return Operator.Unknown;
			}

			m_FoundElement = SyntaxType.Unknown;

			return m_FoundOperator;
		}

		/// <summary>
		/// Compiles one module: a Type name, then DEFINITIONS ::= BEGIN, then definitions until
		/// END. The module object is created as soon as the name is read, so later header errors
		/// still reach it through m_CompileModule. Each top-level item is chosen by the peeked
		/// token: a keyword for END or IMPORTS, an upper-case name for a type assignment, a
		/// lower-case name for a value assignment.
		/// </summary>
		private void CompileModule()
		{
			// Reset for each module, so the previous module's END does not end this one at once.
			m_Compiled = false;
			m_CompileModule = null;

			#region Module
			string moduleName = SyntaxUnitTypeValue();

			if (moduleName == null)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			m_CompileModule = m_File.CreateModule(moduleName);
			#endregion

			#region Definitions
			if (SyntaxUnitKeyword() != Keyword.DEFINITIONS)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			if (SyntaxUnitOperator() != Operator.Assignment)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			if (SyntaxUnitKeyword() != Keyword.BEGIN)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}
			#endregion

			#region
			// Each item consumes its own tokens. The loop ends when END or an error sets
			// m_Compiled.
			while (!m_Compiled)
			{
				switch (SyntaxUnitType())
				{
					case SyntaxType.Keyword:
						switch (SyntaxUnitKeyword())
						{
							case Keyword.END:
								CompileSuccessful();
								break;

							case Keyword.IMPORTS:
								CompileImports();
								break;

							default:
								CompileError(MibCompilerResult.SyntaxError);
								break;
						}
						break;

					case SyntaxType.BuildinType:
					case SyntaxType.Type:
						CompileType();
						break;

					case SyntaxType.Identifier:
						CompileIdentifier();
						break;

					case SyntaxType.EndOfFile:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						break;

					default:
						CompileError(MibCompilerResult.SyntaxError);
						break;
				}
			}
			#endregion
		}

		/// <summary>
		/// Skips an IMPORTS list up to its semicolon, such as "IMPORTS a, B FROM X c FROM Y;".
		/// comma is true right after a name, so a second name without a comma fails with
		/// ExpectedComma; a comma or FROM clears it. FROM must be followed by a module name, and
		/// the imported names are not recorded.
		/// </summary>
		private void CompileImports()
		{
			bool comma = false;

			while (true)
			{
				switch (SyntaxUnitType())
				{
					case SyntaxType.EndOfFile:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						return;

					case SyntaxType.Type:
					case SyntaxType.BuildinType:
					case SyntaxType.Identifier:
						if (comma)
						{
							CompileError(MibCompilerResult.ExpectedComma);
							return;
						}
						else
						{
							SyntaxUnitTypeConsume();
							comma = true;
						}
						break;

					case SyntaxType.Operator:
						switch (SyntaxUnitOperator())
						{
							case Operator.Comma:
								comma = false;
								break;

							case Operator.Semicolon:
								return;

							default:
								CompileError(MibCompilerResult.ExpectedComma);
								return;
						}
						break;

					case SyntaxType.Keyword:
						comma = false;

						if (SyntaxUnitKeyword() != Keyword.FROM)
						{
							CompileError(MibCompilerResult.SyntaxError);
							return;
						}

						if (SyntaxUnitTypeValue() == null)
						{
							CompileError(MibCompilerResult.SyntaxError);
							return;
						}
						break;

					default:
						CompileError(MibCompilerResult.SyntaxError);
						return;
				}
			}
		}

		/// <summary>
		/// Compiles a value assignment such as "internet OBJECT IDENTIFIER ::= { dod 1 }". The name
		/// must be followed by a built-in type, and every token up to ::= is skipped. After ::=, a
		/// known object name sets m_CompileOid from that object and each number is appended; the
		/// closing brace then creates the object.
		/// </summary>
		private void CompileIdentifier()
		{
			bool assignemt = false;
			bool braceOpen = false;
			MibObjectType objectType;

			string objectName = SyntaxUnitIdentifierValue();

			if (objectName == null)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			if (!SyntaxUnitBuildinType(out objectType))
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			// m_CompileOid is shared by all assignments, so it is cleared before each one.
			m_CompileOid.Clear();

			while (true)
			{
				switch (SyntaxUnitType())
				{
					case SyntaxType.EndOfFile:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						return;

					case SyntaxType.Identifier:
						if (!assignemt)
						{
							SyntaxUnitTypeConsume();
						}
						else
						{
							string identifierValue = SyntaxUnitIdentifierValue();

							if (identifierValue == null)
							{
								CompileError(MibCompilerResult.SyntaxError);
								return;
							}

							// The parent name is looked up through the file's m_Mib, and an
							// unknown name fails with ObjectNotFound.
							MibObject mibObject = m_File.m_Mib.SearchObject(identifierValue);

							if (mibObject == null)
							{
								CompileError(MibCompilerResult.ObjectNotFound);
								return;
							}

							m_CompileOid.Set(mibObject);
						}
						break;

					case SyntaxType.Digit:
						if (!assignemt)
						{
							SyntaxUnitTypeConsume();
						}
						else
						{
							int objectIndex;

							// A binary quoted number or an overflow also reports ObjectNotFound.
							if (!SyntaxUnitDigitValue(out objectIndex))
							{
								CompileError(MibCompilerResult.ObjectNotFound);
								return;
							}

							m_CompileOid.Add(objectIndex);
						}
						break;

					case SyntaxType.Operator:
						switch (SyntaxUnitOperator())
						{
							case Operator.Assignment:
								if (assignemt)
								{
									CompileError(MibCompilerResult.SyntaxError);
									return;
								}
								else
								{
									assignemt = true;
								}
								break;

							// Braces count only after ::=; before it they belong to clauses and
							// are ignored. A second opening brace after ::= is an error.
							case Operator.BraceOpen:
								if (assignemt)
								{
									if (braceOpen)
									{
										CompileError(MibCompilerResult.SyntaxError);
										return;
									}
									else
									{
										braceOpen = true;
									}
								}
								break;

							case Operator.BraceClose:
								if (assignemt)
								{
									if (!braceOpen)
									{
										CompileError(MibCompilerResult.SyntaxError);
									}

									if (m_CompileModule != null)
									{
										// Creates the object from the name, the built-in type read
										// after it and the OID gathered in the braces, then
										// returns.
										MibObject mibObject = m_CompileModule.CreateObject(objectName, objectType, m_CompileOid);
										LogCompileObject(m_CompileModule, mibObject);
									}
									return;
								}
								break;

							default:
								if (assignemt)
								{
									CompileError(MibCompilerResult.SyntaxError);
									return;
								}
								else
								{
									SyntaxUnitTypeConsume();
								}

								break;
						}

						break;

					default:
						// After ::= only names, numbers and braces are accepted.
						if (assignemt)
						{
							CompileError(MibCompilerResult.SyntaxError);
							return;
						}
						else
						{
							SyntaxUnitTypeConsume();
						}
						break;
				}
			}
		}

		/// <summary>
		/// Handles a definition that starts with an upper-case name. The name is consumed; then a
		/// MACRO keyword leads to CompileMacro and ::= leads to CompileAsn1Type. The MACRO keyword
		/// is only peeked here, through m_FoundKeyword, because CompileMacro consumes and checks it
		/// itself.
		/// </summary>
		private void CompileType()
		{
			switch (SyntaxUnitType())
			{
				case SyntaxType.Type:
				case SyntaxType.BuildinType:
					SyntaxUnitTypeConsume();
					break;

				default:
					CompileError(MibCompilerResult.SyntaxError);
					return;
			}

			switch (SyntaxUnitType())
			{
				case SyntaxType.Keyword:
					switch (m_FoundKeyword)
					{
						case Keyword.MACRO:
							CompileMacro();
							break;

						default:
							CompileError(MibCompilerResult.SyntaxError);
							break;
					}
					break;

				case SyntaxType.Operator:
					if (SyntaxUnitOperator() != Operator.Assignment)
					{
						CompileError(MibCompilerResult.SyntaxError);
						return;
					}

					CompileAsn1Type();
					break;

				default:
					CompileError(MibCompilerResult.SyntaxError);
					return;
			}
		}

		/// <summary>
		/// Skips a macro definition "MACRO ::= BEGIN ... END" token by token up to the first END
		/// keyword. Quoted text arrives as String tokens, so an END inside quotes does not stop it.
		/// </summary>
		private void CompileMacro()
		{
			if (SyntaxUnitKeyword() != Keyword.MACRO)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			if (SyntaxUnitOperator() != Operator.Assignment)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			if (SyntaxUnitKeyword() != Keyword.BEGIN)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			while (!m_Compiled)
			{
				switch (SyntaxUnitType())
				{
					case SyntaxType.Keyword:
						if (SyntaxUnitKeyword() == Keyword.END)
						{
							return;
						}
						break;

					case SyntaxType.EndOfFile:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						return;
				}

				// Consumes any non-keyword token. After a keyword it changes nothing, since
				// SyntaxUnitKeyword already consumed that token.
				SyntaxUnitTypeConsume();
			}
		}

		/// <summary>
		/// Reads the right side of a type assignment: an optional tag in brackets, an optional
		/// IMPLICIT or EXPLICIT, then a built-in type whose kind decides what follows. Example: for
		/// "[APPLICATION 0] IMPLICIT OCTET STRING (SIZE (4))", the bracket goes to
		/// CompileParagraphInBracket and the size constraint to CompileAsn1TypeSpecs.
		/// </summary>
		private void CompileAsn1Type()
		{
			if (SyntaxUnitType() == SyntaxType.Operator)
			{
				// Only '[' may stand here. It is only peeked, because CompileParagraphInBracket
				// consumes it itself.
				if (m_FoundOperator != Operator.BracketOpen)
				{
					CompileError(MibCompilerResult.SyntaxError);
					return;
				}

				CompileParagraphInBracket();
			}

			if (SyntaxUnitType() == SyntaxType.Keyword)
			{
				switch (SyntaxUnitKeyword())
				{
					case Keyword.IMPLICIT:
					case Keyword.EXPLICIT:
						break;

					default:
						CompileError(MibCompilerResult.SyntaxError);
						return;
				}
			}

			MibObjectType objectType;

			if (!SyntaxUnitBuildinType(out objectType))
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			// CHOICE and SEQUENCE bodies are skipped as brace blocks. INTEGER and OCTET STRING may
			// carry a constraint, TEXTUAL-CONVENTION has clauses, and OBJECT IDENTIFIER takes
			// nothing more; any other type is an error.
			switch (objectType)
			{
				case MibObjectType.CHOICE:
				case MibObjectType.SEQUENCE:
					CompileParagraphInBraces();
					break;

				case MibObjectType.INTEGER:
				case MibObjectType.OCTET__STRING:
					CompileAsn1TypeSpecs();
					break;

				case MibObjectType.TEXTUAL_CONVENTION:
					CompileTextualConvention();
					break;

				case MibObjectType.OBJECT__IDENTIFIER:
					break;

				default:
					CompileError(MibCompilerResult.SyntaxError);
					break;
			}
		}

		/// <summary>
		/// Skips an optional constraint after a type: '(' leads to a parenthesised range or size,
		/// and '{' to a list of named values such as "{ up(1), down(2) }". Other operators are a
		/// syntax error, and any other token is left pending for the caller.
		/// </summary>
		private void CompileAsn1TypeSpecs()
		{
			switch (SyntaxUnitType())
			{
				case SyntaxType.Type:
				case SyntaxType.BuildinType:
					break;

				case SyntaxType.Operator:
					switch (m_FoundOperator)
					{
						case Operator.ParenthesisOpen:
							CompileParagraphInParenthesis();
							break;

						case Operator.BraceOpen:
							CompileParagraphInBraces();
							break;

						default:
							CompileError(MibCompilerResult.SyntaxError);
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Skips the clauses of a TEXTUAL-CONVENTION. DISPLAY-HINT, DESCRIPTION and REFERENCE take
		/// a string, STATUS takes a lower-case name, and SYNTAX takes a type with an optional
		/// constraint. The first non-keyword token ends the clauses and stays pending, usually as
		/// the next definition's name. END also ends them without being consumed, so CompileModule
		/// closes the module.
		/// </summary>
		private void CompileTextualConvention()
		{
			while (!m_Compiled)
			{
				MibObjectType objectType;

				switch (SyntaxUnitType())
				{
					case SyntaxType.Keyword:
						switch (m_FoundKeyword)
						{
							case Keyword.DISPLAY_HINT:
								SyntaxUnitTypeConsume();
								SyntaxUnitString();
								break;

							case Keyword.STATUS:
								SyntaxUnitTypeConsume();

								if (SyntaxUnitIdentifierValue() == null)
								{
									CompileError(MibCompilerResult.SyntaxError);
									return;
								}

								break;

							case Keyword.DESCRIPTION:
								SyntaxUnitTypeConsume();
								SyntaxUnitString();
								break;

							case Keyword.REFERENCE:
								SyntaxUnitTypeConsume();
								SyntaxUnitString();
								break;

							case Keyword.SYNTAX:
								SyntaxUnitTypeConsume();
								switch (SyntaxUnitType())
								{
									case SyntaxType.BuildinType:
										SyntaxUnitBuildinType(out objectType);
										break;

									case SyntaxType.Type:
										SyntaxUnitTypeValue();
										break;

									default:
										CompileError(MibCompilerResult.SyntaxError);
										return;
								}
								CompileAsn1TypeSpecs();
								break;

							case Keyword.END:
								return;

							default:
								CompileError(MibCompilerResult.SyntaxError);
								return;
						}
						break;

					default:
						return;
				}
			}
		}

		/// <summary>
		/// Skips a tag such as "[APPLICATION 0]": after '[', only numbers and keywords may appear
		/// until ']'.
		/// </summary>
		private void CompileParagraphInBracket()
		{
			if (SyntaxUnitOperator() != Operator.BracketOpen)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			while (!m_Compiled)
			{
				switch (SyntaxUnitType())
				{
					case SyntaxType.Operator:
						switch (m_FoundOperator)
						{
							case Operator.BracketClose:
								SyntaxUnitTypeConsume();
								return;

							default:
								CompileError(MibCompilerResult.SyntaxError);
								break;
						}
						break;

					case SyntaxType.Digit:
					case SyntaxType.Keyword:
						SyntaxUnitTypeConsume();
						break;

					case SyntaxType.EndOfFile:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						return;

					default:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						break;
				}
			}
		}

		/// <summary>
		/// Skips a brace block and any nested blocks, calling itself for each inner '{', which the
		/// nested call consumes. For example, "{ a { b } c }" returns after the outer '}'. A ::=
		/// inside is rejected, which stops a missing closing brace from swallowing the following
		/// definitions.
		/// </summary>
		private void CompileParagraphInBraces()
		{
			if (SyntaxUnitOperator() != Operator.BraceOpen)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			while (!m_Compiled)
			{
				switch (SyntaxUnitType())
				{
					case SyntaxType.Operator:
						switch (m_FoundOperator)
						{
							case Operator.Assignment:
								CompileError(MibCompilerResult.SyntaxError);
								return;

							case Operator.BraceOpen:
								CompileParagraphInBraces();
								break;

							case Operator.BraceClose:
								SyntaxUnitTypeConsume();
								return;

							default:
								SyntaxUnitTypeConsume();
								break;
						}
						break;

					case SyntaxType.EndOfFile:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						return;

					default:
						SyntaxUnitTypeConsume();
						break;
				}
			}
		}

		/// <summary>
		/// Skips a parenthesised constraint such as "(SIZE (0..255))" or "(1 | 4..8)". Numbers,
		/// '..', '|', the SIZE keyword and nested parentheses are allowed until the matching ')'.
		/// </summary>
		private void CompileParagraphInParenthesis()
		{
			if (SyntaxUnitOperator() != Operator.ParenthesisOpen)
			{
				CompileError(MibCompilerResult.SyntaxError);
				return;
			}

			while(!m_Compiled)
			{
				switch (SyntaxUnitType())
				{
					case SyntaxType.EndOfFile:
						CompileError(MibCompilerResult.UnexpectedEndOfFile);
						return;

					case SyntaxType.Operator:
						switch (m_FoundOperator)
						{
							case Operator.ParenthesisOpen:
								CompileParagraphInParenthesis();
								break;

							case Operator.ParenthesisClose:
								SyntaxUnitTypeConsume();
								return;

							case Operator.Range:
							case Operator.Or:
								SyntaxUnitTypeConsume();
								break;

							default:
								CompileError(MibCompilerResult.SyntaxError);
								return;
						}
						break;

					case SyntaxType.Digit:
						SyntaxUnitTypeConsume();
						break;

					case SyntaxType.Keyword:
						if (SyntaxUnitKeyword() != Keyword.SIZE)
						{
							CompileError(MibCompilerResult.SyntaxError);
							return;
						}

						break;

					default:
						CompileError(MibCompilerResult.SyntaxError);
						return;
				}
			}
		}


		#region Declarations
		/// <summary>
		/// Lexer states; each member's comment shows the text already seen on entry.
		/// </summary>
		private enum ParseState
		{
			Search,
			Value, // alnum
			ValueSpacing, // "space"
			ValueHyphenTrailing, // "alnum - "
			Digit, // digit
			DigitOther, // 'digit
			DigitOtherTrailing, // 'digit'
			String, // "text
			StringLeading, // text "
			CommentLeading, // -
			Comment, // --text
			CommentTrailing, // --text -
			AssignmentLeading, // :
			AssignmentTrailing, // ::
			RangeLeading, // .
		}

		/// <summary>
		/// Token kinds. Unknown in m_FoundElement means no token is pending.
		/// </summary>
		private enum SyntaxType
		{
			Unknown,          // unspecified
			Keyword,          // e.g. DEFINITIONS BEGIN IMPORTS
			BuildinType,      // e.g. OBJECT-TYPE, UNIVERSAL
			Type,             // e.g. sysDescr, sysObjectID
			Identifier,       // e.g. iso, internet
			Digit,            // e.g. 1, 9.4, 3D
			String,           // e.g. "DEFINITIONS", "Brown"
			Comment,          // e.g. <-- my comment -->
			Operator,         // ( ) :: { } [ ] .. | ::= , ;
			EndOfFile
		}

		/// <summary>
		/// Operator tokens. Unknown is what SyntaxUnitOperator returns for a token that is not an
		/// operator.
		/// </summary>
		private enum Operator
		{
			Unknown,

			ParenthesisOpen,
			ParenthesisClose,
			BraceOpen,
			BraceClose,
			BracketOpen,
			BracketClose,
			Assignment,
			Range,
			Or,
			Comma,
			Semicolon
		}

		/// <summary>
		/// Base of a Digit token; SyntaxUnitDigitValue converts only Decimal and Hexadecimal.
		/// </summary>
		private enum DigitType
		{
			Binary,
			Decimal,
			Hexadecimal
		}

		/// <summary>
		/// Reserved words, matched by spelling with each '_' read as '-'. __ is the placeholder for
		/// no keyword.
		/// </summary>
		private enum Keyword
		{
			ABSENT,
			ACCESS,
			ANY,
			APPLICATION,
			AUGMENTS,
			BEGIN,
			BIT,
			BITS,
			BY,
			COMPONENT,
			COMPONENTS,
			DEFAULT,
			DEFINED,
			DEFINITIONS,
			DEFVAL,
			DESCRIPTION,
			DISPLAY_HINT,
			END,
			ENUMERATED,
			ENTERPRISE,
			EXPLICIT,
			EXPORTS,
			EXTERNAL,
			FALSE,
			FROM,
			GROUP,
			IMPLICIT,
			IMPLIED,
			IMPORTS,
			INCLUDES,
			INDEX,
			LAST_UPDATED,
			MACRO,
			MAX,
			MAX_ACCESS,
			MIN,
			MIN_ACCESS,
			MINUS_INFINITY,
			MODULE,
			NOTIFICATIONS,
			NULL,
			OBJECTS,
			OPTIONAL,
			ORGANIZATION,
			PLUS_INFINITY,
			PRESENT,
			PRIVATE,
			REFERENCE,
			REVISION,
			SIZE,
			STATUS,
			SUPPORTS,
			SYNTAX,
			TAGS,
			TRUE,
			UNITS,
			UNIVERSAL,
			VARIABLWES,
			VARIATION,
			WITH,

			__ // undefined keyword
		}

		#endregion

		/// <summary>
		/// Lookup tables built in the constructor, keyed by the spelling used in MIB text.
		/// </summary>
		private SortedList<string, Keyword> m_Keywords;
		private SortedList<string, MibObjectType> m_BuildinTypes;

		/// <summary>
		/// File being compiled. New modules are created in it, and parent objects are looked up
		/// through its m_Mib.
		/// </summary>
		private MibFile m_File;
		private System.IO.StreamReader m_StreamReader;

		private MibCompilerResult m_CompileResult;
		/// <summary>
		/// Module being filled. CompileModule sets it, and CompileError tells it to delete its
		/// objects.
		/// </summary>
		private MibModule m_CompileModule;
		/// <summary>
		/// OID of the value assignment being compiled, cleared and reused for each assignment.
		/// </summary>
		private Oid m_CompileOid;
		/// <summary>
		/// True once the current module has ended by END or by an error; the parsing loops and the
		/// lexer stop on it.
		/// </summary>
		private bool m_Compiled;

		/// <summary>
		/// Line being scanned, or null when the next one must be read. It survives between tokens,
		/// so one line can yield many tokens.
		/// </summary>
		private string m_ParseLine;
		private ParseState m_ParseState;
		/// <summary>
		/// Start of the text slice being gathered for the current token.
		/// </summary>
		private int m_ParseIndexHead;
		/// <summary>
		/// Second index, whose meaning depends on the state: the end of the first word of a
		/// possible two-word type, the end of the last non-space character in a string, or the
		/// closing quote of a quoted number.
		/// </summary>
		private int m_ParseIndexTail;
		private int m_ParseIndexActual;
		/// <summary>
		/// Words appended to the current word token: 1 for a single word, 2 while a second word is
		/// tried.
		/// </summary>
		private int m_ParseSpaceValues;
		private int m_ParseLines;
		/// <summary>
		/// When set, comment text is returned as Comment tokens; Compile clears it.
		/// </summary>
		private bool m_ParseComment;
		/// <summary>
		/// Kind of the pending token. Unknown means none is pending, and the next SyntaxUnit call
		/// scans one.
		/// </summary>
		private SyntaxType m_FoundElement;
		private Operator m_FoundOperator;
		private DigitType m_FoundDigitType;
		private StringBuilder m_FoundString;
		/// <summary>
		/// Length of the first word in m_FoundString, used to cut back a failed two-word token.
		/// </summary>
		private int m_FoundStringSpaceIndex;
		private Keyword m_FoundKeyword;
		private MibObjectType m_FoundBuildinType;
		/// <summary>
		/// Set by the lexer states when a token is complete, which ends the scan.
		/// </summary>
		private bool m_Found;
	}
}
