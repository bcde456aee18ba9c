/*
 * Turns an infix expression string into a postfix list and then evaluates that list on a stack of
 * IType values. Parse resets the cursor m_Pos, and ParseInt runs a shunting-yard loop over tokens
 * that ReadOperand cuts from Expresion, filling Postfix and Symbols. Tokens cover operators,
 * decimal and 0x numbers, dotted identifiers with [n] indexes, true/false, and IPv4/IPv6 literals
 * with an optional /prefix. Evaluate or EvaluateExpression must come after a successful Parse:
 * EvaluateInt asks the overridable OnGetSymbolValue for every symbol, then walks Postfix. Failures
 * are thrown as NumericExpresionException, caught at the public methods, passed to OnError with
 * m_Pos, and turned into a false return.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CommonUtils.Expressions.Types;

namespace CommonUtils.Expressions {
	[Serializable]
	public class NumericExpresion {
		/// <summary>
		/// Keyed by the symbol's full name. Each Symbol's Id is its insertion index, 0 to Count-1,
		/// and indexes the value array built in EvaluateInt. ParseInt replaces this dictionary on
		/// every parse.
		/// </summary>
		public Dictionary<string, Symbol> Symbols;
		/// <summary>
		/// Source text of the last Parse call; all tokenizer helpers read it at m_Pos.
		/// </summary>
		public string Expresion;
		/// <summary>
		/// Reverse Polish output of ParseInt. Operand items carry their value in m_Val or
		/// OriginalValue; operator items carry only m_Oper.
		/// </summary>
		public LinkedList<NumericExpresionObj> Postfix;
        
		public NumericExpresion() {
		}

		public enum NumericExpresionError {
			SyntaxError,
			TypeError,
			UnknownSymbol,
			UnexpectedCharacter,
			UnexpecetedUnaryOperator,
			UnexpecetedBinaryOperator,
			InvalidHexNumberFormat,
			InvalidNumberFormat,
			ExpressionNeeded,
			UnexpectedSymbol,
			OperandNeeded,
			ExpectingCharacter,
			InternalError,
		};
		/// <summary>
		/// Carries an error code and free-form arguments. The static Throw helper lets call sites
		/// raise it as a plain statement.
		/// </summary>
		public class NumericExpresionException : Exception {
			public NumericExpresionError m_Error;
			public object[] m_Args;

			public NumericExpresionException(NumericExpresionError error, params object[] args) {
				m_Error = error;
				m_Args = args;
			}
			public static void Throw(NumericExpresionError error, params object[] args) {
				throw new NumericExpresionException(error, args);
			}
		};
		/// <summary>
		/// Hook for reporting failures; the base does nothing. The position is m_Pos when the error
		/// surfaced; for unknown symbols EvaluateInt first sets it to that symbol's recorded
		/// position.
		/// </summary>
		protected virtual void OnError(NumericExpresionError ErrorCode, int position, params object[] Pars) {
		}
		/// <summary>
		/// A subclass fills Value for the given symbol and returns true. Returning false makes
		/// evaluation fail with UnknownSymbol, so in the base class any expression that contains a
		/// symbol cannot be evaluated.
		/// </summary>
		protected virtual bool OnGetSymbolValue(Symbol symbol, ref IType Value) {
			return false;
		}

		/// <summary>
		/// Only NumericExpresionException is caught here; any other exception propagates to the
		/// caller. On failure Postfix and Symbols may hold partial results from this attempt.
		/// </summary>
		public bool Parse(string Expresion) {
			try {
				this.Expresion = Expresion;
				m_Pos = 0;
				ParseInt();
			} catch (NumericExpresionException ex) {
				Console.WriteLine("NumericExpresion exception: "+ex.ToString());
				this.OnError(ex.m_Error, m_Pos, ex.m_Args);
				return false;
			}
			return true;
		}

        /// <summary>
        /// Succeeds only if the result is a LongType; any other result type is reported as
        /// TypeError. m_Stack is released on both paths.
        /// </summary>
        public bool Evaluate(ref long Value) {
            try {
                IType myValue = null;
                this.EvaluateInt(ref myValue);
                LongType longValue = myValue as LongType;
                if (longValue == null) {
                    NumericExpresionException.Throw(NumericExpresionError.TypeError);
                }
                Value = longValue.Value;
            }
            catch (NumericExpresionException ex) {
                Console.WriteLine("NumericExpresion exception: " + ex.ToString());
                this.OnError(ex.m_Error, m_Pos, ex.m_Args);
                m_Stack = null;
                return false;
            }
            m_Stack = null;
            return true;
        }
        /// <summary>
        /// Like Evaluate but accepts a result of any IType and writes no console message on
        /// failure.
        /// </summary>
        public bool EvaluateExpression(ref IType Value) {
            try {
                this.EvaluateInt(ref Value);
            }
            catch (NumericExpresionException ex) {
                this.OnError(ex.m_Error, m_Pos, ex.m_Args);
                m_Stack = null;
                return false;
            }
            m_Stack = null;
            return true;
        }

		/// <summary>
		/// Shared cursor into Expresion. Every parsing helper advances it past what it consumed, so
		/// the order of helper calls matters.
		/// </summary>
		private int m_Pos;

		/// <summary>
		/// Higher numbers bind tighter; brackets and non-operator kinds get 0. Example: in "1 + 2 *
		/// 3", when '*' (9) arrives, '+' (8) on the stack is lower and stays, so the postfix is 1 2
		/// 3 * +.
		/// </summary>
		private int GetPriority(NumericExpesionOperator oper) {
			switch (oper) {
				case NumericExpesionOperator.UnaryMinus:
				case NumericExpesionOperator.Not:
					return 10;
				case NumericExpesionOperator.Mul:
				case NumericExpesionOperator.Div:
				case NumericExpesionOperator.Mod:
					return 9;
				case NumericExpesionOperator.Plus:
				case NumericExpesionOperator.Minus:
					return 8;
				case NumericExpesionOperator.SLeft:
				case NumericExpesionOperator.SRight:
					return 7;
				case NumericExpesionOperator.Less:
				case NumericExpesionOperator.LessOrEqual:
				case NumericExpesionOperator.Greater:
				case NumericExpesionOperator.GreaterOrEqual:
					return 6;
				case NumericExpesionOperator.Equal:
				case NumericExpesionOperator.NotEqual:
					return 5;
				case NumericExpesionOperator.And:
					return 4;
				case NumericExpesionOperator.Or:
					return 3;
                case NumericExpesionOperator.LogicalAnd:
                    return 2;
                case NumericExpesionOperator.LogicalOr:
                    return 1;
			}
			return 0;
		}

		/// <summary>
		/// Minus is never unary here; ParseInt turns it into UnaryMinus when no operand precedes
		/// it.
		/// </summary>
		private bool IsUnary(NumericExpesionOperator oper){
			if (oper == NumericExpesionOperator.UnaryMinus || oper == NumericExpesionOperator.Not){
				return true;
			}
			return false;
		}

        /// <summary>
        /// Reads one token and returns its kind. For operands it also fills obj; for identifiers
        /// and true/false it also sets name. Identifiers, plain decimal numbers and IP literals all
        /// return Symbol, and the exact kind is in obj.m_Oper. Only 0x literals return Numeric. At
        /// end of input it returns End.
        /// </summary>
        private NumericExpesionOperator ReadOperand(out NumericExpresionObj obj, out string name) {
			NumericExpesionOperator ret = NumericExpesionOperator.End;
			bool found = false;
			NumericExpesionOperator tmpRet;
			StringBuilder hexaString = new StringBuilder();

            obj = null;
            name = null;

			// The loop runs until found is set. A number branch that leaves found false lets the
			// next character end the token. A space or operator then stops the loop without being
			// consumed, while a letter or digit hits the InternalError branch.
			do {
				if(Expresion.Length<=m_Pos){
					break;
				}
				char ch = Expresion[m_Pos];
				switch (ch) {
					// Whitespace before a token is skipped. Whitespace after a chosen token only
					// ends the loop and is left for the next call.
					case ' ':
                    case '\t':
						if (ret == NumericExpesionOperator.End) {
							m_Pos++;
							continue;
						}
						found = true;
						continue;
					case '(':
						tmpRet = NumericExpesionOperator.LBracket;
						break;
					case ')':
						tmpRet = NumericExpesionOperator.RBracket;
						break;
					case '*':
						tmpRet = NumericExpesionOperator.Mul;
						break;
					case '+':
						tmpRet = NumericExpesionOperator.Plus;
						break;
					case '-':
						tmpRet = NumericExpesionOperator.Minus;
						break;
					case '/':
						tmpRet = NumericExpesionOperator.Div;
						break;
					case '%':
						tmpRet = NumericExpesionOperator.Mod;
						break;
					case '~':
						tmpRet = NumericExpesionOperator.Not;
						break;
					// Looks one character ahead: "&&" gives LogicalAnd, a single '&' gives bitwise
					// And. A trailing '&' at the end of the text throws.
					case '&':
						if (ret == NumericExpesionOperator.End) {
							m_Pos++;
                            if (Expresion.Length <= m_Pos) {
								NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '&');
							}
                            if (Expresion[m_Pos] == '&') {
                                ret = NumericExpesionOperator.LogicalAnd;
                                m_Pos++;
                            }
                            else {
								ret = NumericExpesionOperator.And;
							}
						}
						found = true;
						continue;
					case '|':
						if (ret == NumericExpesionOperator.End) {
							m_Pos++;
                            if (Expresion.Length <= m_Pos) {
								NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '|');
							}
                            if (Expresion[m_Pos] == '|') {
                                ret = NumericExpesionOperator.LogicalOr;
                                m_Pos++;
                            }
                            else {
								ret = NumericExpesionOperator.Or;
							}
						}
						found = true;
						continue;
					// Reads "<<" as a left shift, "<=" as less-or-equal, and a lone '<' as less.
					case '<':
						if (ret == NumericExpesionOperator.End) {
							m_Pos++;
							if (Expresion.Length <= m_Pos) {
								NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '<');
							}
							if (Expresion[m_Pos] == '<') {
								ret = NumericExpesionOperator.SLeft;
								m_Pos++;
							} else if (Expresion[m_Pos] == '=') {
								ret = NumericExpesionOperator.LessOrEqual;
								m_Pos++;
							} else {
								ret = NumericExpesionOperator.Less;
							}
						}
						found = true;
						continue;
					case '>':
						if (ret == NumericExpesionOperator.End) {
							m_Pos++;
							if (Expresion.Length <= m_Pos) {
								NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '>');
							}
							if (Expresion[m_Pos] == '>') {
								ret = NumericExpesionOperator.SRight;
								m_Pos++;
							} else if (Expresion[m_Pos] == '=') {
								ret = NumericExpesionOperator.GreaterOrEqual;
								m_Pos++;
							} else {
								ret = NumericExpesionOperator.Greater;
							}
						}
						found = true;
						continue;
					// '=' is valid only as "=="; a single '=' throws UnexpectedCharacter.
					case '=':
						if (ret == NumericExpesionOperator.End) {
							m_Pos++;
							if (Expresion.Length <= m_Pos || Expresion[m_Pos] != '=') {
								NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '=');
							}
							ret = NumericExpesionOperator.Equal;
							m_Pos++;
						}
						found = true;
						continue;
					// '!' is valid only as "!="; bitwise not is '~'.
					case '!':
						if (ret == NumericExpesionOperator.End) {
							m_Pos++;
							if (Expresion.Length <= m_Pos || Expresion[m_Pos] != '=') {
								NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '!');
							}
							ret = NumericExpesionOperator.NotEqual;
							m_Pos++;
						}
						found = true;
						continue;
                    // A leading ':' must begin "::", the short IPv6 form with no groups on the
                    // left, as in "::1". The token is returned as Symbol so ParseInt treats it as
                    // an operand.
                    case ':':
                        if (ret == NumericExpesionOperator.End) {
                            m_Pos++;
                            if (!EOF && CurrentChar == ':') {
                                m_Pos++;
                                int[] addressNumbers = new int[8];

                                ret = NumericExpesionOperator.Symbol;

                                IPv6Address ipv6;
                                found = ParseShortFormOfIPv6(addressNumbers, 0, 0, 0, out ipv6);
                                obj = new NumericExpresionObj();
                                obj.m_Oper = NumericExpesionOperator.IPv6;
                                obj.OriginalValue = ipv6;
                                found = true;
                                continue;
                            } else {
                                NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, EOF ? ':' : CurrentChar);
                            }
                        } else {
                            NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, CurrentChar);
                        }
                        continue;
					// Letters and digits reach here. The first branch decides whether the text is
					// an identifier or a number or address.
					default:
						if (ret == NumericExpesionOperator.End) {
							bool tryAlphabet = true;
							// A token that starts with a-f is read as an IPv6 group only if a ':'
							// appears before the first non-hex character. "fe80::1" therefore
							// takes the number path, while "face" or "abc+1" become identifiers.
							if (IsHexaLetter(CurrentChar)) {
								for (int i = 0; m_Pos + i < Expresion.Length; i++) {
									if (Expresion[m_Pos + i] == ':') {
										tryAlphabet = false;
										break;
									}
									if (!IsHexaDigit(Expresion[m_Pos + i])) {
										tryAlphabet = true;
										break;
									}
								}
							} else {
								tryAlphabet = char.IsLetter(CurrentChar) || ch == '_';
							}
							if (tryAlphabet) {
								// Identifier parts take letters, digits and '_'. Each part may
								// carry one [n] index, and '.' joins parts into Subnames. For
								// example, "a.b[2]" yields two SymbolNames, the second with index
								// 2.
								StringBuilder sb = new StringBuilder();
								Symbol symbol = new Symbol();
								ret = NumericExpesionOperator.Symbol;
								sb.Append(ch);
								m_Pos++;
								while (!EOF && (char.IsLetterOrDigit(CurrentChar) || CurrentChar == '_')) {
									sb.Append(CurrentChar);
									m_Pos++;
								}
								int index;
								bool indexFound = ParseArrayIndex(out index);
								SymbolName symbolName = new SymbolName();
								symbolName.Name = sb.ToString();
								if (indexFound) {
									symbolName.Indexes.Add(index);
								}
								symbol.Subnames.Add(symbolName);

								// advanced symbol
								while (!EOF && CurrentChar == '.') {
									sb.Length = 0;
									m_Pos++;
									if (EOF) {
										NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '.');
									}
									if (!char.IsLetterOrDigit(CurrentChar) && CurrentChar != '_') {
										NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, CurrentChar);
									}
									while (!EOF && (char.IsLetterOrDigit(CurrentChar) || CurrentChar == '_')) {
										sb.Append(CurrentChar);
										m_Pos++;
									}
									indexFound = ParseArrayIndex(out index);
									symbolName = new SymbolName();
									symbolName.Name = sb.ToString();
									if (indexFound) {
										symbolName.Indexes.Add(index);
									}
									symbol.Subnames.Add(symbolName);
								}

								name = symbol.Fullname;
								// true and false become Boolean literals rather than symbols,
								// although name is still returned.
								if (name == "true" || name == "false") {
									obj = new NumericExpresionObj();
									obj.m_Oper = NumericExpesionOperator.Boolean;
									obj.OriginalValue = name == "true";

									found = true;
								}
								else {
									obj = new NumericExpresionObj();
									obj.m_Oper = NumericExpesionOperator.Symbol;
									Symbol value;
									// Repeated names share one Symbol and Id, so each distinct
									// name is resolved once. A new symbol gets Id = Count before
									// insertion, which keeps the Ids dense. Position is m_Pos
									// after the name and is used for error reports.
									if (Symbols.TryGetValue(name, out value)) {
										obj.m_Val = value.Id;
									} else {
										symbol.Position = m_Pos;
										symbol.Id = Symbols.Count;
										obj.m_Val = Symbols.Count;
										Symbols.Add(name, symbol);
									}
									found = true;
								}
							} else {
								// 0x/0X literal, which needs at least one hex digit.
								// AllowHexSpecifier reads up to 16 digits as a two's complement
								// value, so "0xFFFFFFFFFFFFFFFF" gives -1. Longer inputs fail with
								// InvalidHexNumberFormat.
								if (CurrentChar == '0' && !EOFPeekOne && (PeekOneChar == 'x' || PeekOneChar=='X')) {
									m_Pos++;
									m_Pos++;

									if (EOF) {
										NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, 'x');
									}
									if (!IsHexaDigit(CurrentChar)) {
										NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, CurrentChar);
									}
									while (!EOF && IsHexaDigit(CurrentChar)) {
										hexaString.Append(CurrentChar);
										m_Pos++;
									}
									ret = NumericExpesionOperator.Numeric;
									found = true;
									long hexaVal;
									if (!long.TryParse(hexaString.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out hexaVal)) {
										NumericExpresionException.Throw(NumericExpresionError.InvalidHexNumberFormat, hexaString.ToString());
									}
									obj = new NumericExpresionObj();
									obj.m_Val = hexaVal;
									obj.m_Oper = NumericExpesionOperator.Numeric;
								} else if (char.IsDigit(CurrentChar) || IsHexaLetter(CurrentChar)) {
									ret = NumericExpesionOperator.Symbol;

									string number;
									bool hexaFound;

									AnalyseNumber(out number, true, out hexaFound);

									if (!EOF && char.IsLetter(CurrentChar)) {
										NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, CurrentChar);
									}

									if (!EOF && CurrentChar == '.') {
										int i1;
										if (hexaFound) {
											NumericExpresionException.Throw(NumericExpresionError.InvalidNumberFormat, string.Format("Unable to parse IPv4 address!. Hexa number {0} cannot be used!", number));
										}
										if (!int.TryParse(number, out i1)) {
											NumericExpresionException.Throw(NumericExpresionError.InvalidNumberFormat, string.Format("Unable to parse IPv4 address! Cannot create number from string '{0}'!", number));
										}
										m_Pos++;
										IPv4Address ipv4;
										ParseRestOfIPv4(i1, out ipv4);
										obj = new NumericExpresionObj();
										obj.OriginalValue = ipv4;
										obj.m_Oper = NumericExpesionOperator.IPv4;
									} else if (!EOF && CurrentChar == ':') {
										bool doubleColon = false;
										bool ipv4Address = false;

										int partialNumber = 0;
										int[] addressNumbers = new int[8];
										int count = 0;
										int rightCount = 0;
										int tmpNumber;

										if (!int.TryParse(number, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out tmpNumber)) {
											NumericExpresionException.Throw(NumericExpresionError.InvalidNumberFormat, string.Format("Unable to parse IPv6 address! Cannot create number from string '{0}'!", number));
										}
										addressNumbers[7] = tmpNumber;
										int partsCount = 1;
										while (!EOF && CurrentChar == ':') {
											m_Pos++;
											if (partsCount == 8) {
												NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, ':');
											}

											if (EOF) {
												NumericExpresionException.Throw(NumericExpresionError.ExpectingCharacter, "Unable to parse IPv6 address!");
											}
											// A second ':' means "::". The left groups stop here
											// and ParseShortFormOfIPv6 reads the rest.
											if (CurrentChar == ':') {
												m_Pos++;
												doubleColon = true;
												break;
											}
											if (!IsHexaDigit(CurrentChar)) {
												NumericExpresionException.Throw(NumericExpresionError.InvalidHexNumberFormat, "Unable to parse IPv6 address!");
											}
											AnalyseNumber(out number, true, out hexaFound);
											// A group followed by '.' is the first octet of an
											// embedded IPv4, so it is re-read as decimal rather
											// than hex.
											if (!EOF && CurrentChar == '.') {
												if (!int.TryParse(number, out partialNumber)) {
													NumericExpresionException.Throw(NumericExpresionError.InvalidNumberFormat, "Unable to parse IPv6 address!");
												}
											} else {
												if (!int.TryParse(number, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out partialNumber)) {
													NumericExpresionException.Throw(NumericExpresionError.InvalidHexNumberFormat, "Unable to parse IPv6 address!");
												}
											}
											if (!EOF && CurrentChar=='.') {
												if (partsCount != 6) {
													NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, CurrentChar);
												}
												m_Pos++;
												ipv4Address = true;
												break;
											}
											addressNumbers[7 - partsCount] = partialNumber;
											partsCount++;
										}
										count = partsCount;
										if (ipv4Address) {
											IPv4Address ipv4;
											ParseRestOfIPv4(partialNumber, out ipv4);
											IPv6Address ipv6 = new IPv6Address(addressNumbers, count, rightCount, ipv4);
											obj = new NumericExpresionObj();
											obj.m_Oper = NumericExpesionOperator.IPv6;
											obj.OriginalValue = ipv6;
											found = true;
										} else if (doubleColon) {
											IPv6Address ipv6;
											found = ParseShortFormOfIPv6(addressNumbers, count, rightCount, partsCount, out ipv6);
											if (found) {
												obj = new NumericExpresionObj();
												obj.m_Oper = NumericExpesionOperator.IPv6;
												obj.OriginalValue = ipv6;
											}
										} else {
											// Without "::" or an IPv4 tail, an optional decimal
											// "/prefix" may follow the groups.
											int prefix = 0;
											if (!EOF && CurrentChar=='/') {
												m_Pos++;
												if (!ParseNumber(out prefix)) {
													NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv6 address!");
												}
												IPv6Address ipv6 = new IPv6Address(addressNumbers, count, rightCount, prefix);
												obj = new NumericExpresionObj();
												obj.m_Oper = NumericExpesionOperator.IPv6;
												obj.OriginalValue = ipv6;
												found = true;
											} else {
												IPv6Address ipv6 = new IPv6Address(addressNumbers, count, rightCount);
												obj = new NumericExpresionObj();
												obj.m_Oper = NumericExpesionOperator.IPv6;
												obj.OriginalValue = ipv6;
												found = true;
											}
										}
									} else {
										// Only plain decimal text gets here. Text with hex
										// letters, or a value outside the long range, fails with
										// InvalidNumberFormat.
										long longVal;
										if (!long.TryParse(number, out longVal)) {
											NumericExpresionException.Throw(NumericExpresionError.InvalidNumberFormat, string.Format("Unable to parse number! Cannot create number from string '{0}'!", number));
										}
										obj = new NumericExpresionObj();
										obj.m_Val = longVal;
										obj.m_Oper = NumericExpesionOperator.Numeric;
									}
								} else {
									NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, ch);
								}
							}
						} else {
							NumericExpresionException.Throw(NumericExpresionError.InternalError, "We should never get here!");
						}
						continue;
				}
				// A single-character operator is consumed only when it is the first token of this
				// call; otherwise it ends the current token and is left for the next call.
				if (ret == NumericExpesionOperator.End) {
					m_Pos++;
					ret = tmpRet;
				}
				found = true;
				continue;
			} while (!found);
			
			return ret;
		}

        /// <summary>
        /// Parses one "[n]" with a decimal n. The result of ParseNumber is not checked, so "[]"
        /// returns true with index 0. A missing ']' throws.
        /// </summary>
        private bool ParseArrayIndex(out int index) {
            index = 0;
			if (!EOF && CurrentChar == '[') {
				m_Pos++;
				ParseNumber(out index);
				if (EOF || CurrentChar!=']') {
					NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Closing bracket expected!");
				}
				m_Pos++;
                return true;
			}
            return false;
		}

		/// <summary>
		/// Called with "::" already consumed and the left groups already stored from numbers[7]
		/// downward. count is the next slot offset, so a group goes into numbers[7 - count]. Groups
		/// after "::" are counted in rightPartCount. Parsing stops at end of text, at a "/prefix",
		/// or at a character that cannot continue the address, which is left unconsumed.
		/// </summary>
		private bool ParseShortFormOfIPv6(int[] numbers, int leftPartCount, int rightPartCount, int count, out IPv6Address address) {
			string number = string.Empty;
			int tmpNumber;
			bool ipv4Address = false;
			bool hexaFound = false;

            address = null;

			// A bare trailing "::" produces an address with no right-side groups.
			if (EOF) {
				address = new IPv6Address(numbers, leftPartCount, rightPartCount);
				return true;
			}
            int prefix;
            if (CurrentChar == '/') {
                m_Pos++;
                if (!ParseNumber(out prefix)) {
                    NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv6 address!");
                }
                address = new IPv6Address(numbers, leftPartCount, rightPartCount, prefix);
                return true;
            }
			if (!IsHexaDigit(CurrentChar)) {
				address = new IPv6Address(numbers, leftPartCount, rightPartCount);
				return true;
			}
			AnalyseNumber(out number, true, out hexaFound);
			if (!EOF && CurrentChar == '.') {
				ipv4Address = true;
				if (!int.TryParse(number, out tmpNumber)) {
					NumericExpresionException.Throw(NumericExpresionError.InvalidNumberFormat, "Unable to parse IPv6 address!");
				}
			} else {
				if (!int.TryParse(number, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out tmpNumber)) {
					NumericExpresionException.Throw(NumericExpresionError.InvalidHexNumberFormat, "Unable to parse IPv6 address!");
				}
				numbers[7 - count] = tmpNumber;
				rightPartCount++;
				count++;
			}
			// Throws once the groups on both sides together fill all eight slots.
			if (count == 8) {
				NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv6 address! Too many numbers specified!");
			}
			while (!EOF && CurrentChar == ':') {
				m_Pos++;
				if (EOF) {
					NumericExpresionException.Throw(NumericExpresionError.ExpectingCharacter, "Unable to parse IPv6 address!");
				}
				if (!IsHexaDigit(CurrentChar)) {
					NumericExpresionException.Throw(NumericExpresionError.InvalidHexNumberFormat, "Unable to parse IPv6 address!");
				}
				AnalyseNumber(out number, true, out hexaFound);
				if (!EOF && CurrentChar == '.') {
					if (!int.TryParse(number, out tmpNumber)) {
						NumericExpresionException.Throw(NumericExpresionError.InvalidNumberFormat, "Unable to parse IPv6 address!");
					}
				} else {
					if (!int.TryParse(number, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out tmpNumber)) {
						NumericExpresionException.Throw(NumericExpresionError.InvalidHexNumberFormat, "Unable to parse IPv6 address!");
					}
				}
				numbers[7 - count] = tmpNumber;
				if (!EOF && CurrentChar == '.') {
					// An embedded IPv4 needs two free slots, so it is rejected once count + 2
					// reaches 8, for example at count 6.
					if (count + 2 >= 8) {
						NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, CurrentChar);
					}
					ipv4Address = true;
					break;
				}
				rightPartCount++;
				count++;
				if (count == 8) {
					NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv6 address! Too many numbers specified!");
				}
			}
			if (ipv4Address) {
				m_Pos++;
				IPv4Address ipv4;
				ParseRestOfIPv4(tmpNumber, out ipv4);
				address = new IPv6Address(numbers, leftPartCount, rightPartCount, ipv4);
				return true;
			}
			if (EOF) {
				address = new IPv6Address(numbers, leftPartCount, rightPartCount);
				return true;
			}
			if (CurrentChar == '/') {
				m_Pos++;
				if (!ParseNumber(out prefix)) {
					NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv6 address!");
				}
				address = new IPv6Address(numbers, leftPartCount, rightPartCount, prefix);
				return true;
			}
			address = new IPv6Address(numbers, leftPartCount, rightPartCount);
			return true;
		}

		/// <summary>
		/// Expects the first octet already parsed and its following '.' consumed. It reads three
		/// more decimal numbers separated by '.', then an optional "/prefix". Values are not
		/// range-checked in this method, and any missing part throws SyntaxError.
		/// </summary>
		private void ParseRestOfIPv4(int number1, out IPv4Address address) {
			address = null;
			int number2;
			if (!ParseNumber(out number2)) {
				NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv4 address!");
			}
			if (EOF || CurrentChar != '.') {
				NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv4 address!");
			}
			m_Pos++;
			int number3;
			if (!ParseNumber(out number3)) {
				NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv4 address!");
			}
			if (EOF || CurrentChar != '.') {
				NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv4 address!");
			}
			m_Pos++;
			int number4;
			if (!ParseNumber(out number4)) {
				NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv4 address!");
			}
            if (!EOF && CurrentChar == '/') {
                m_Pos++;
                int prefix;
                if (!ParseNumber(out prefix)) {
                    NumericExpresionException.Throw(NumericExpresionError.SyntaxError, "Unable to parse IPv4 address!");
                }
                address = new IPv4Address(number1, number2, number3, number4, prefix);
            } else {
                address = new IPv4Address(number1, number2, number3, number4);
            }
		}
		
		/// <summary>
		/// CurrentChar and PeekOneChar index Expresion directly, so callers check EOF or EOFPeekOne
		/// first.
		/// </summary>
		private bool EOF {
			get {
				return m_Pos >= Expresion.Length;
			}
		}
        private char CurrentChar { 
            get { 
                return Expresion[m_Pos];
            } 
        }
        private bool EOFPeekOne { 
            get { 
                return m_Pos + 1 >= Expresion.Length;
            } 
        }
        private char PeekOneChar { 
            get {
                return Expresion[m_Pos + 1];
            } 
        }

		private static bool IsHexaDigit(char ch) {
			return char.IsDigit(ch) || IsHexaLetter(ch);
		}

		/// <summary>
		/// Only ASCII a-f and A-F count. IsHexaDigit adds whatever char.IsDigit accepts.
		/// </summary>
		private static bool IsHexaLetter(char ch) {
			return ch == 'a' || ch == 'A' || ch == 'b' || ch == 'B' || ch == 'c' || ch == 'C' || ch == 'd' || ch == 'D' || ch == 'e' || ch == 'E' || ch == 'f' || ch == 'F';
		}

		/// <summary>
		/// Reads a run of decimal digits. Returns false if none are present or the value overflows
		/// int; the cursor has still moved past the digits.
		/// </summary>
		private bool ParseNumber(out int number) {
			number = 0;
			if (EOF || !char.IsDigit(CurrentChar)) {
				return false;
			}
			StringBuilder sb = new StringBuilder();
			while (!EOF && char.IsDigit(CurrentChar)) {
				sb.Append(Expresion[m_Pos]);
				m_Pos++;
			}
			return int.TryParse(sb.ToString(), out number);
		}

		/// <summary>
		/// Hex counterpart of ParseNumber, reading a run of hex digits into an int.
		/// </summary>
		private bool ParseHexaNumber(out int number) {
			number = 0;
			if (m_Pos >= Expresion.Length || !IsHexaDigit(Expresion[m_Pos])) {
				return false;
			}
			StringBuilder sb = new StringBuilder();
			while (m_Pos < Expresion.Length && IsHexaDigit(Expresion[m_Pos])) {
				sb.Append(Expresion[m_Pos]);
				m_Pos++;
			}
			return int.TryParse(sb.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out number);
		}

		/// <summary>
		/// Collects a run of digits and, if hexaEnabled, hex letters, and sets hexaFound when any
		/// letter appears. Every call in this class passes true, so the caller chooses decimal or
		/// hex parsing afterwards.
		/// </summary>
		private bool AnalyseNumber(out string number, bool hexaEnabled, out bool hexaFound) {
			number = string.Empty;
			hexaFound = false;
			if (m_Pos >= Expresion.Length || !IsHexaDigit(Expresion[m_Pos])) {
				return false;
			}
			StringBuilder sb = new StringBuilder();
			while (!EOF && ((hexaEnabled && IsHexaLetter(CurrentChar)) || char.IsDigit(CurrentChar))) {
				if (IsHexaLetter(CurrentChar)) {
					hexaFound = true;
				}
				sb.Append(Expresion[m_Pos]);
				m_Pos++;
			}
			number = sb.ToString();
			if (!hexaEnabled & hexaFound) {
				return false;
			}
			return true;
		}

		[Serializable]
		public class NumericExpresionObj {
			public NumericExpesionOperator m_Oper;
			public long m_Val;

            public object OriginalValue { get; set; }
		};
		
		//Parser
		private void ParseInt() {
			// st holds pending operators and open brackets, which are moved to Postfix in priority
			// order.
			Stack<NumericExpesionOperator> st = new Stack<NumericExpesionOperator>();
			NumericExpresionObj obj;

			bool finish = false;

			//Operand needed
			bool second = true;

			//false: operand needed, true: operator needed
			bool isOper = false;

            //true: left parenthesis allowed, true: right parenthesis allowed
            bool operLParent = true;
            bool operRParent = true;

            bool firstCycle = true;

			Postfix = new LinkedList<NumericExpresionObj>();
			Symbols = new Dictionary<string, Symbol>();
            string operandString;

			// Example "-(a+1)*2". '-' becomes UnaryMinus and is pushed; '(' is pushed; a goes out;
			// '+' is pushed above '('; 1 goes out. ')' pops '+'. '*' (9) pops UnaryMinus (10). The
			// result is a 1 + UnaryMinus 2 *.
			while (!finish) {
				NumericExpesionOperator operand = ReadOperand(out obj, out operandString);
                // Empty input, or input that starts with ')', is rejected as ExpressionNeeded.
                if (firstCycle && (operand == NumericExpesionOperator.End || operand == NumericExpesionOperator.RBracket)) {
                    NumericExpresionException.Throw(NumericExpresionError.ExpressionNeeded);
                }
                firstCycle = false;
				switch (operand) {
					//All pushed
					case NumericExpesionOperator.End:
						finish = true;
						break;

					//Operand
					case NumericExpesionOperator.Symbol:
					case NumericExpesionOperator.Numeric:
						//We havent expected operand
						if(!second){
                            NumericExpresionException.Throw(NumericExpresionError.UnexpectedSymbol, operandString);
						}
						//operand is already specified
						isOper = true;
						second = false;

                        operLParent = false;
                        operRParent = true;
						//add it to the expression
						Postfix.AddLast(obj);
						break;

					//Left parentheses
					case NumericExpesionOperator.LBracket:
						//Parentheses here are unexpected
						if(!operLParent){
							NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, '(');
						}
						isOper = false;
						second = true;

						operLParent = true;
						operRParent = false;
						st.Push(NumericExpesionOperator.LBracket);
						break;

					//Right parentheses
					case NumericExpesionOperator.RBracket:
						//It was operator or lparent before
						if(!operRParent){
							NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, ')');
						}
						isOper = true;
						second = false;

						operLParent = true;
						operRParent = true;
						// Pops operators back to the nearest '('. If none is found, the ')' is
						// unmatched and throws.
						while (st.Count > 0) {
							if (st.Peek() == NumericExpesionOperator.LBracket) {
								break;
							}
							NumericExpresionObj newObj = new NumericExpresionObj();
							newObj.m_Oper = st.Pop();
							Postfix.AddLast(newObj);
						}
						
						if(st.Count==0){
							NumericExpresionException.Throw(NumericExpresionError.UnexpectedCharacter, ')');
						}else{
							st.Pop();
						}
						break;

					//Op
					default:
						if (!isOper && operand == NumericExpesionOperator.Minus) {
							operand = NumericExpesionOperator.UnaryMinus;
						}
						// A unary operator is pushed without popping anything, so "- ~x" stacks
						// both and they apply to the operand that follows.
						if (IsUnary(operand)) {
							if(!second){
								NumericExpresionException.Throw(NumericExpresionError.UnexpecetedUnaryOperator);
							}
							isOper = false;
							second = true;
							operLParent = true;
							operRParent = false;
							st.Push(operand);
						} else {
							if(!isOper){
								NumericExpresionException.Throw(NumericExpresionError.UnexpecetedBinaryOperator);
							}
							isOper = false;
							second = true;

							operLParent = true;
							operRParent = false;
							// Pops while the stacked priority is at least the new one, which makes
							// equal priorities left associative. For example, "8-3-2" gives 8 3 -
							// 2 -.
							int newOperatorPrio = GetPriority(operand);
							while (st.Count > 0) {
								if (st.Peek() == NumericExpesionOperator.LBracket || GetPriority(st.Peek()) < newOperatorPrio) { // left associative
									break;
								}
								NumericExpresionObj newObj = new NumericExpresionObj();
								newObj.m_Oper = st.Pop();
								Postfix.AddLast(newObj);
							}
							st.Push(operand);
						}
						break;
				}
			}

			// Input that ends after an operator or '(' such as "1+" fails with OperandNeeded. An
			// unclosed '(' fails with ExpectingCharacter.
			if (second) {
				NumericExpresionException.Throw(NumericExpresionError.OperandNeeded);
			} else {
				while (st.Count > 0) {
					if (st.Peek() == NumericExpesionOperator.LBracket) {
						if (st.Count != 0) {
							NumericExpresionException.Throw(NumericExpresionError.ExpectingCharacter, ')');
						}
						break;
					}
					NumericExpresionObj newObj = new NumericExpresionObj();
					newObj.m_Oper = st.Pop();
					Postfix.AddLast(newObj);
				}
			}
            // Requires the whole text to have been consumed.
            if (Expresion != null && Expresion.Length != m_Pos) {
                NumericExpresionException.Throw(NumericExpresionError.SyntaxError);
            }
		}
	


		/// <summary>
		/// Operand stack used during EvaluateInt; the public evaluate methods set it to null
		/// afterwards.
		/// </summary>
		private Stack<IType> m_Stack;
		/// <summary>
		/// val1 is the right operand, because it was pushed last, and val2 is the left. For "8-3",
		/// val1=3, val2=8, and Minus gives 5.
		/// </summary>
		private void GetTwoVals(out IType val1, out IType val2)
		{
			if (m_Stack.Count <= 1) {
				NumericExpresionException.Throw(NumericExpresionError.InternalError, 0);
			}
			val1 = m_Stack.Pop(); val2 = m_Stack.Pop();
		}

		private void GetOneVal(out IType val1)
		{
			if (m_Stack.Count <= 0) {
				NumericExpresionException.Throw(NumericExpresionError.InternalError, 1);
			}
			val1 = m_Stack.Pop();
		}
		/// <summary>
		/// Resolves all symbols into an array indexed by Id before any computation, so one
		/// unresolved symbol fails the whole evaluation even if it would never matter. It then runs
		/// Postfix on m_Stack.
		/// </summary>
		private void EvaluateInt(ref IType Value) {
			//Calculate
            IType[] symbolValues = new IType[Symbols.Count];
			foreach (KeyValuePair<string,Symbol> item in Symbols) {
                if (!OnGetSymbolValue(item.Value, ref symbolValues[item.Value.Id])) {
					m_Pos = item.Value.Position;
					NumericExpresionException.Throw(NumericExpresionError.UnknownSymbol, item.Key);
				}
            }

			IType val1, val2;
            m_Stack = new Stack<IType>();
			foreach (NumericExpresionObj expr in Postfix) {
				switch (expr.m_Oper) {
                    case NumericExpesionOperator.Numeric:
                        // Relies on LongType's conversion from long.
                        m_Stack.Push((LongType)expr.m_Val);
                        break;
                    case NumericExpesionOperator.Symbol:
                        // m_Val holds the symbol Id here, used as an index into symbolValues.
                        m_Stack.Push(symbolValues[expr.m_Val]);
                        break;
                    case NumericExpesionOperator.IPv4:
                        m_Stack.Push(new IPv4Type(expr.OriginalValue as IPv4Address));
                        break;
                    case NumericExpesionOperator.IPv6:
                        m_Stack.Push(new IPv6Type(expr.OriginalValue as IPv6Address));
                        break;
                    case NumericExpesionOperator.Boolean:
                        m_Stack.Push((BoolType)(bool)expr.OriginalValue);
                        break;

                    // operations
					case NumericExpesionOperator.Plus:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Plus(val1));
						break;

					case NumericExpesionOperator.Minus:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Minus(val1));
						break;

					case NumericExpesionOperator.UnaryMinus:
						GetOneVal(out val1);
                        m_Stack.Push(val1.UnaryMinus());
						break;

					case NumericExpesionOperator.Mul:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Multiplicate(val1));
						break;

					case NumericExpesionOperator.Div:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Divide(val1));
						break;

					case NumericExpesionOperator.Mod:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Modulo(val1));
						break;

					case NumericExpesionOperator.And:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.BitwiseAnd(val1));
						break;

					case NumericExpesionOperator.Or:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.BitwiseOr(val1));
						break;

					case NumericExpesionOperator.Not:
						GetOneVal(out val1);
                        m_Stack.Push(val1.BitwiseNot());
						break;
					case NumericExpesionOperator.SLeft:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.ShiftLeft(val1));
						break;
					case NumericExpesionOperator.SRight:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.ShiftRight(val1));
						break;
					case NumericExpesionOperator.Equal:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Equals(val1));
						break;
					case NumericExpesionOperator.NotEqual:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.NotEquals(val1));
						break;
					case NumericExpesionOperator.Less:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Less(val1));
						break;
					case NumericExpesionOperator.LessOrEqual:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.LessOrEquals(val1));
						break;
					case NumericExpesionOperator.Greater:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Greater(val1));
						break;
					case NumericExpesionOperator.GreaterOrEqual:
						GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.GreaterOrEquals(val1));
						break;
                    // Both operands are already evaluated on the stack, so the logical operators
                    // do not short-circuit.
                    case NumericExpesionOperator.LogicalAnd:
                        GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.And(val1));
                        break;
                    case NumericExpesionOperator.LogicalOr:
                        GetTwoVals(out val1, out val2);
                        m_Stack.Push(val2.Or(val1));
                        break;
					
                    // Only operand kinds and the operators handled above may appear in Postfix;
                    // anything else, such as a bracket, is InternalError 2.
                    default: NumericExpresionException.Throw(NumericExpresionError.InternalError, 2); break;
                }
			}
			// A well-formed postfix leaves exactly one value, which becomes the result.
			if (m_Stack.Count != 1)
			{
				NumericExpresionException.Throw(NumericExpresionError.InternalError, 3);
			}
            Value = m_Stack.Pop();
		}
	}
}
