namespace ReportNames {
public class ReportNameLookup : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, IXRARIX.Entities.REPORT_NAME> {

/// <summary>
/// Two inherited fields are set here: one to the fixed string "IES.REPORT_NAME", the other to this
/// instance.
/// </summary>
public ReportNameLookup() {
Host.cao.osb(this, "");
e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
b22d8df54a0e459fa5365ec64ff1a5b2 = this;

}

/// <summary>
/// The query from the base class is passed to Host.bad5aec337fd417f921b7de0efc1019b.hcg with a
/// constant before it is returned.
/// </summary>
protected override QueryCommand CreateQuery() {
QueryCommand res = base.CreateQuery();
Host.bad5aec337fd417f921b7de0efc1019b.hcg(res, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
return res;
}

/// <summary>
/// The key is made from the entity by chaining two Host calls.
/// </summary>
protected override string CreateKey(IXRARIX.Entities.REPORT_NAME p) {
return Host.aau.c06115da69964a2cb565f90534080922(Host.cei.b3d5d8bf8a884412a1572e3ade8bf6a1(p));
}

public string TranslateFilter(string expr, e7b510d6781a47119c9fdc21411677c6.__n2d8b7265e868fcb755a56868 c) {
// The matching Host.ajn.imq call in the finally block runs even if translation throws.
Host.ajn.d17f8e212f0b4ab4817ea2c2c55e663e(this);
try {
// The raw expr is checked first and wins when both forms pass.
if (base.__na34b3d1b1c6c71dfedef5d48(expr) || base.__na34b3d1b1c6c71dfedef5d48(Host.un.f302cfc779274a4a834e21f68aaaba5e(expr))) { 
GEst.Expression.Lexem lexem = (GEst.Expression.Lexem)(object)Host.alo.b94ad49aa21a4cccae644f12883f364c(Host.aau.c06115da69964a2cb565f90534080922(Host.cei.b20bf38bc93c4a1fb7bff84a83d293d2(((__nde15977f2387e2a78361c152.__n1b667f05851f2c335a0cdd44<string, IXRARIX.Entities.REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(base.__na34b3d1b1c6c71dfedef5d48(expr) ? expr : Host.un.f302cfc779274a4a834e21f68aaaba5e(expr)))));
 // A new QueryCommand is filled from the lexem and then handed to c.
 QueryCommand context = new QueryCommand();
 Host.alp.d878ae6f5f2d4f4ba6df54cd3426cd5e(lexem, context);
 Host.c88c549d06f84d05a60cf9dcd506cdc6.iad(c, context);
 Host.ahi.ae2554368836401a89a4ac727f69d897(c, false);
 string result = Host.c2d9e2c43bee4e6ab5bfff3ee4ba1110.fat(Host.aqp.b5474a0314de4fe896fc2f8af9d7485b(lexem, c, null));
 // Each character from Host.bhl.mjr() is passed with an empty string to Host.ape.jox, and the
 // result is fed into the next pass.
 foreach (char ch in Host.bhl.mjr()) {
 string text = ch.ToString();
 result = Host.ape.jox(result, text, string.Empty);
 }
return result;
}
// An expression that fails both checks comes back unchanged.
return expr;
}
finally { Host.ajn.imq(this); } }
}

}
