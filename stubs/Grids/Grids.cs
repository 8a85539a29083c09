// Stand-in for the grids asset: the scripts only name its namespace in a using.
namespace Gamelogic.Grids { }
