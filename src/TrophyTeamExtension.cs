/*
 * Converts between the TrophyTeam and Teams enums. ToTeams is an extension method on TrophyTeam.
 * ToTrophyTeams takes a plain parameter, so it is called as
 * TrophyTeamExtension.ToTrophyTeams(team). The twelve named cases map one to one in both
 * directions, but the member names do not always match, so a team added to one switch must be
 * added to the other by hand.
 */
using UnityEngine;

public static class TrophyTeamExtension {
    public static Teams ToTeams(this TrophyTeam trophyTeam) {
        switch (trophyTeam) {
            case TrophyTeam.ALASKA:
                return Teams.Alaska;
            case TrophyTeam.BARAKO:
                return Teams.BarakoBull;
            case TrophyTeam.BLACKWATER:
                return Teams.Blackwater;
            case TrophyTeam.GINEBRA:
                return Teams.Ginebra;
            case TrophyTeam.GLOBALPORT:
                return Teams.GlobalPort;
            case TrophyTeam.KIA:
                return Teams.Kia;
            case TrophyTeam.MERALCO:
                return Teams.Meralco;
            case TrophyTeam.NLEX:
                return Teams.NLEX;
            case TrophyTeam.RAINORSHINE:
                return Teams.RainOrShine;
            case TrophyTeam.SANMIGUEL:
                return Teams.SanMiguel;
            case TrophyTeam.STARSHOTS:
                return Teams.Purefoods;
            case TrophyTeam.TALKANDTEXT:
                return Teams.TalkNText;
            default:
                // Any unlisted TrophyTeam value gives Teams.SelectTeam.
                return Teams.SelectTeam;
        }
    }

    public static TrophyTeam ToTrophyTeams(Teams team) {
        switch (team) {
            case Teams.Alaska:
                return TrophyTeam.ALASKA;
            case Teams.BarakoBull:
                return TrophyTeam.BARAKO;
            case Teams.Blackwater:
                return TrophyTeam.BLACKWATER;
            case Teams.Ginebra:
                return TrophyTeam.GINEBRA;
            case Teams.GlobalPort:
                return TrophyTeam.GLOBALPORT;
            case Teams.Kia:
                return TrophyTeam.KIA;
            case Teams.Meralco:
                return TrophyTeam.MERALCO;
            case Teams.NLEX:
                return TrophyTeam.NLEX;
            case Teams.RainOrShine:
                return TrophyTeam.RAINORSHINE;
            case Teams.SanMiguel:
                return TrophyTeam.SANMIGUEL;
            case Teams.Purefoods:
                return TrophyTeam.STARSHOTS;
            case Teams.TalkNText:
                return TrophyTeam.TALKANDTEXT;
            default:
                // Any unlisted Teams value, SelectTeam included, gives ALASKA. A round trip from
                // SelectTeam therefore comes back as Teams.Alaska, not SelectTeam.
                return TrophyTeam.ALASKA;
        }
    }
}
