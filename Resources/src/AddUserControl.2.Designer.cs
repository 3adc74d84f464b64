namespace Resources {
}
