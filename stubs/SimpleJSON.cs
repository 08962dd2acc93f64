// Replacement for the SimpleJSON asset: two scripts import its namespace and call none of its members.
namespace SimpleJSON { }
