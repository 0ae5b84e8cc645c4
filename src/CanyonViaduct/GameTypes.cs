namespace CanyonViaduct
{
    // Menu screens of LoadMenu: 0 the main menu, 7 the settings, 10 the start ("logic") screen.
    public enum Index { Menu = 0, Preferences = 7, DummyMenu = 10 }

    // Player.lstWeapon: 0 machine gun, 1 missile launcher, 2 bridge slab.
    public enum WeaponIndex { Bridge = 2 }
}
