// Stand-in for the deep-linking asset: the scripts only name its namespace in a using.
namespace ImaginationOverflow.UniversalDeepLinking { }
