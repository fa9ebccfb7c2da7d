public class MenuButtonController : DifficultMenuButtonController {}
