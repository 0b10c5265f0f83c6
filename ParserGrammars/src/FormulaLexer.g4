// Tokens of the formula language. Keywords are lower case; unit symbols follow a number.
lexer grammar FormulaLexer;

// functions and keywords
IF        : 'if' ;
TRY       : 'try' ;
PI        : 'pi' ;
STRCAT    : 'strcat' ;
STRLEN    : 'strlen' ;
SUBSTR    : 'substr' ;
LEFTSTR   : 'leftstr' ;
RIGHTSTR  : 'rightstr' ;
INSTR     : 'instr' ;
LCASE     : 'lcase' ;
UCASE     : 'ucase' ;
INIT      : 'init' ;
FORMAT    : 'format' ;
SQRT      : 'sqrt' ;
LOG       : 'log' ;
EXP       : 'exp' ;
ABS       : 'abs' ;
ROUND     : 'round' ;
ROUNDUP   : 'roundup' ;
ROUNDDOWN : 'rounddown' ;
SIN       : 'sin' ;
COS       : 'cos' ;
TAN       : 'tan' ;
Asin      : 'asin' ;
Acos      : 'acos' ;
Atan      : 'atan' ;
ATAN2     : 'atan2' ;
X         : 'InternalToShared' ;
Y         : 'SharedToInternal' ;
Z         : 'LocalToWorld' ;
D         : 'WorldToLocal' ;
AND       : 'and' ;
OR        : 'or' ;
NOT       : 'not' ;
BOOL      : 'true' | 'false' ;

// units
Meter      : 'm' ;
Centimeter : 'cm' ;
Millimeter : 'mm' ;
Inch       : 'in' ;
Foot       : 'ft' ;
Kilogram   : 'kg' ;
Meter2     : 'm2' ;
SquareMeter: 'sqm' ;
Foot2      : 'ft2' ;
SquareFoot : 'sqft' ;
CuFt       : 'cuft' ;
CubicMeter : 'm3' ;
Amp        : 'A' ;
Volt       : 'V' ;
VoltAmp    : 'VA' ;
Watt       : 'W' ;
KAmp       : 'kA' ;
KVolt      : 'kV' ;
KVoltAmp   : 'kVA' ;
KWatt      : 'kW' ;

// operators
POW : '^' ;
MUL : '*' ;
DIV : '/' ;
ADD : '+' ;
SUB : '-' ;
EQ  : '==' ;
NE  : '!=' ;
LE  : '<=' ;
GE  : '>=' ;
LT  : '<' ;
GT  : '>' ;
LPAREN : '(' ;
RPAREN : ')' ;
COMMA  : ',' ;
DOT    : '.' ;

// literals and names: "a""b" is a"b; [Fire Rating] names a property with spaces
FLOAT  : [0-9]+ '.' [0-9]* | '.' [0-9]+ ;
INT    : [0-9]+ ;
STRING : '"' ( '""' | ~'"' )* '"' ;
ID     : [a-zA-Z_] [a-zA-Z_0-9]* | '[' ~[\]\r\n]+ ']' ;

WS : [ \t\r\n]+ -> skip ;

// any other character reaches the parser, which reports it as a syntax error
ERRCHAR : . ;
